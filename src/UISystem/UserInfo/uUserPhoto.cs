using UnityEngine;

namespace UISystem.UserInfo
{
	/// <summary>
	/// A player's picture, with the default picture in its place while there is none.
	/// </summary>
	public class uUserPhoto : MonoBehaviour
	{
		[SerializeField] private UITexture	texPhoto_;
		[SerializeField] private GameObject	objDefault_;

		public void Set(Texture2D _tex)
		{
			texPhoto_.mainTexture = _tex;
			texPhoto_.cachedGameObject.SetActive(_tex != null);
			objDefault_.SetActive(_tex == null);
		}

		/// <summary>
		/// Shows the default picture, then the picture at _url once it has loaded.
		/// </summary>
		public void Set(string _url)
		{
			Set((Texture2D)null);
			if (string.IsNullOrEmpty(_url) == false && gameObject.activeInHierarchy)
				StartCoroutine(LoadPhoto(_url));
		}

		private System.Collections.IEnumerator LoadPhoto(string _url)
		{
			WWW www = new WWW(_url);
			yield return www;

			if (string.IsNullOrEmpty(www.error))
				Set(www.texture);
		}
	}
}
