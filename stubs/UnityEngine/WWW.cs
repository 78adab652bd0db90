// Stand-in for the engine's WWW and WWWForm: an HTTP request over HttpClient (GET, or POST of bytes
// or of a form, with headers) or a file:// read, run on a background task. The game yields it in a
// coroutine until isDone; text/bytes/error/responseHeaders are read after that. The first look at
// isDone waits for the answer, so a request takes no simulated time and runs repeat whatever the
// machine's speed. texture is a blank placeholder, as all art is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client_ = new HttpClient();

		readonly CancellationTokenSource cancel_ = new CancellationTokenSource();
		readonly Task fetch_;
		volatile bool done_;
		byte[] bytes_;
		string error_;
		Dictionary<string, string> responseHeaders_ = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		/// <summary>POST when postData is given, else GET.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			fetch_ = Task.Run(() => Fetch(postData, headers));
		}

		public string url { get; private set; }

		public bool isDone
		{
			get
			{
				fetch_.Wait();
				return done_;
			}
		}

		public float progress
		{
			get { return done_ ? 1f : 0f; }
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		/// <summary>Null on success; "404 Not Found" and the like for an HTTP error status.</summary>
		public string error
		{
			get { return done_ ? error_ : null; }
		}

		public byte[] bytes
		{
			get { return done_ && bytes_ != null ? bytes_ : new byte[0]; }
		}

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		/// <summary>Header names in upper case, and STATUS holding the status line.</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { return done_ ? responseHeaders_ : new Dictionary<string, string>(); }
		}

		public Texture2D texture
		{
			get { return new Texture2D(); }
		}

		public void Dispose()
		{
			cancel_.Cancel();
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring("file://".Length));
					if (File.Exists(path))
						bytes_ = File.ReadAllBytes(path);
					else
						error_ = "Couldn't open file " + path;
					return;
				}

				using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
				{
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
					{
						foreach (var pair in headers)
						{
							if (request.Headers.TryAddWithoutValidation(pair.Key, pair.Value) || request.Content == null)
								continue;
							request.Content.Headers.Remove(pair.Key);
							request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
						}
					}

					using (HttpResponseMessage response = await client_.SendAsync(request, cancel_.Token))
					{
						bytes_ = await response.Content.ReadAsByteArrayAsync(cancel_.Token);
						var found = new Dictionary<string, string>();
						found["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
						foreach (var pair in response.Headers)
							found[pair.Key.ToUpperInvariant()] = string.Join(", ", pair.Value);
						foreach (var pair in response.Content.Headers)
							found[pair.Key.ToUpperInvariant()] = string.Join(", ", pair.Value);
						responseHeaders_ = found;
						if (!response.IsSuccessStatusCode)
							error_ = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error_ = e.Message;
			}
			finally
			{
				done_ = true;
			}
		}
	}

	/// <summary>Form fields for a POST: url-encoded, or multipart once binary data is added.</summary>
	public class WWWForm
	{
		readonly List<(string name, byte[] value, string fileName, string mimeType)> fields_ = new List<(string, byte[], string, string)>();
		readonly string boundary_ = "----form" + Guid.NewGuid().ToString("N");
		bool multipart_;

		public void AddField(string fieldName, string value)
		{
			fields_.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			fields_.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
			multipart_ = true;
		}

		public Dictionary<string, string> headers
		{
			get
			{
				var h = new Dictionary<string, string>();
				h["Content-Type"] = multipart_ ? "multipart/form-data; boundary=\"" + boundary_ + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				if (!multipart_)
				{
					var parts = new List<string>();
					foreach (var f in fields_)
						parts.Add(Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.value)));
					return Encoding.UTF8.GetBytes(string.Join("&", parts));
				}
				var body = new MemoryStream();
				foreach (var f in fields_)
				{
					string head = "--" + boundary_ + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"";
					if (f.fileName != null)
						head += "; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mimeType;
					else
						head += "\r\nContent-Type: text/plain; charset=utf-8";
					byte[] h = Encoding.UTF8.GetBytes(head + "\r\n\r\n");
					body.Write(h, 0, h.Length);
					body.Write(f.value, 0, f.value.Length);
					body.Write(Encoding.UTF8.GetBytes("\r\n"));
				}
				body.Write(Encoding.UTF8.GetBytes("--" + boundary_ + "--\r\n"));
				return body.ToArray();
			}
		}
	}
}
