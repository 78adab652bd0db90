using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Boomlagoon.JSON;

namespace Revolt3
{
	/// <summary>
	/// PlayerPrefs values kept encrypted (AES, a fresh IV per save) under a hashed key, so the
	/// saved purchase records can be neither read nor edited by hand. A value that does not
	/// decrypt reads as missing.
	/// </summary>
	public class EncryptedPlayerPrefs
	{
		private const string BuyRecordKey = "BuyRecord";
		private const string KeySalt = "rv3_prefs_9f2c";
		private const string Passphrase = "Revolt3.EncryptedPlayerPrefs.7d41e0b5";

		private static EncryptedPlayerPrefs instance_ = null;
		public static EncryptedPlayerPrefs Instance
		{
			get
			{
				if (instance_ == null)
					instance_ = new EncryptedPlayerPrefs();
				return instance_;
			}
		}

		private readonly byte[] aesKey_ = SHA256.HashData(Encoding.UTF8.GetBytes(Passphrase));

		/// <summary>The purchases still to be confirmed by the server; null when none were saved.</summary>
		public JSONArray LoadBuyRecord()
		{
			string text = GetString(BuyRecordKey);
			if (text == null)
				return null;
			return JSONArray.Parse(text);
		}

		public void SaveBuyRecord(JSONArray _record)
		{
			SetString(BuyRecordKey, _record.ToString());
		}

		private string HashKey(string _key)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(KeySalt + _key)));
		}

		private void SetString(string _key, string _value)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = aesKey_;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(_value), aes.IV);
				byte[] data = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo(data, 0);
				cipher.CopyTo(data, aes.IV.Length);
				PlayerPrefs.SetString(HashKey(_key), Convert.ToBase64String(data));
			}
		}

		private string GetString(string _key)
		{
			string hashed = HashKey(_key);
			if (!PlayerPrefs.HasKey(hashed))
				return null;
			try
			{
				byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(hashed));
				using (Aes aes = Aes.Create())
				{
					aes.Key = aesKey_;
					byte[] iv = new byte[aes.BlockSize / 8];
					Array.Copy(data, iv, iv.Length);
					byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv);
					return Encoding.UTF8.GetString(plain);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
