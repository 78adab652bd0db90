using UnityEngine;
using UISystem.UserInfo;

namespace Revolt3.UI.Multi
{
	/// <summary>
	/// A player's picture, nation flag (the flag sprite is named by the country code) and name;
	/// the player's own entry is marked.
	/// </summary>
	public class uUserName : MonoBehaviour
	{
		[SerializeField] private uUserPhoto	photo_;
		[SerializeField] private UISprite	flag_;
		[SerializeField] private UILabel	labName_;
		[SerializeField] private GameObject	objMe_;

		public void Set(string _picUrl, string _nationFlag, string _name, bool _isMe)
		{
			gameObject.SetActive(true);

			labName_.text = _name;
			flag_.spriteName = _nationFlag;
			objMe_.SetActive(_isMe);
			photo_.Set(_picUrl);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
