using UnityEngine;
using UISystem.UserInfo;

namespace UISystem.Lobby
{
	/// <summary>
	/// A friend's card: picture, name, level and nation flag (sprite named by the country code).
	/// </summary>
	public class uUserInfoItem : MonoBehaviour
	{
		[SerializeField] private uUserPhoto	photo_;
		[SerializeField] private UILabel	labName_;
		[SerializeField] private UILabel	labLevel_;
		[SerializeField] private UISprite	flag_;

		public void Set(Revolt3.User.Data.Friend _friend)
		{
			Revolt3.User.Data.DescInfo info = _friend.DescInfo_;

			labName_.text = info.nickname;
			labLevel_.text = string.Format("{0:00}", info.level);
			flag_.spriteName = info.country;
			photo_.Set(info.pic_url);
		}
	}
}
