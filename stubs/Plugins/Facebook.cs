// Stand-in for the Facebook SDK for Unity (namespace Facebook: FB, FBResult, HttpMethod): Init and
// Login succeed at once and let a local user in; Graph API calls are answered from here:
// "/me?fields=id,name,email" answers the user's profile (UserName, UserEmail), a POST to "/me/photos"
// is recorded in Uploads and answered with a photo id. Any other query answers an error. Nothing is sent.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST,
	}

	public class FBResult
	{
		public FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		/// <summary>The response body (JSON).</summary>
		public string Text { get; private set; }
		/// <summary>Null on success.</summary>
		public string Error { get; private set; }
	}

	public static class FB
	{
		public class Upload
		{
			public string Query;
			/// <summary>The posted form as sent (its fields' text can be searched in it).</summary>
			public string Body;
		}

		/// <summary>Photo uploads, in order.</summary>
		public static readonly List<Upload> Uploads = new List<Upload>();

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static string UserId { get; private set; } = string.Empty;
		/// <summary>The logged-in user's profile name and email (the host may change them).</summary>
		public static string UserName = "Sam Lee";
		public static string UserEmail = "sam.lee@example.com";

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			IsLoggedIn = true;
			UserId = "100000000000001";
			callback?.Invoke(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "user_id", UserId } }), null));
		}

		public static void Logout()
		{
			IsLoggedIn = false;
			UserId = string.Empty;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
		{
			FBResult result;
			if (!IsLoggedIn)
				result = new FBResult(string.Empty, "An active access token must be used to query information about the current user.");
			else if (method == HttpMethod.GET && query == "/me?fields=id,name,email")
				result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "id", UserId }, { "name", UserName }, { "email", UserEmail } }), null);
			else if (method == HttpMethod.POST && query == "/me/photos")
			{
				Uploads.Add(new Upload { Query = query, Body = formData != null ? Encoding.UTF8.GetString(formData.data) : string.Empty });
				EngineHost.Device("Facebook post: photo " + Uploads.Count);
				result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "id", "photo_" + Uploads.Count } }), null);
			}
			else
				result = new FBResult(string.Empty, "Unsupported request: " + method + " " + query);
			callback?.Invoke(result);
		}
	}
}
