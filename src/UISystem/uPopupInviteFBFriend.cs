using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The Facebook invite list as its rows (uInviteItem) reach it: the count of selected friends
	/// against maxCount_ and the all-selected mark. Nothing opens it: it has no popup type or prefab.
	/// </summary>
	public class uPopupInviteFBFriend : SubUIBase
	{
		/// <summary>
		/// Set while the popup exists; the rows reach it through here.
		/// </summary>
		public static uPopupInviteFBFriend Ins = null;

		[SerializeField]	private UILabel		labCount_ = null;
		[SerializeField]	private GameObject	goAllCheck_ = null;
		[SerializeField]	private int			maxCount_ = 50;

		private int					selectCount_ = 0;

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
			if (Ins == this)
				Ins = null;
		}

		public bool CheckCount()
		{
			return selectCount_ < maxCount_;
		}

		public void SetAddCount(int _add)
		{
			selectCount_ += _add;
			labCount_.text = Values.MakeString(selectCount_.ToString(), "/", maxCount_.ToString());
		}

		/// <summary>
		/// A row was unselected, so the list is no longer all selected.
		/// </summary>
		public void NoneAllCheck()
		{
			goAllCheck_.SetActive(false);
		}
	}
}
