using System.Collections;
using System.Collections.Generic;
using Revolt3;
using UISystem.Friend;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Facebook invite list: signs in to Facebook, loads the invitable friends into
	/// UserData.InviteFBFriendList and shows one row per friend. Up to maxCount_ friends can be
	/// selected, one by one or all at once.
	/// </summary>
	public class uPopupInviteFBFriend : SubUIBase
	{
		/// <summary>
		/// Set while the popup is open; the rows reach it through here.
		/// </summary>
		public static uPopupInviteFBFriend Ins = null;

		[SerializeField]	private UIGrid		grid_ = null;
		[SerializeField]	private GameObject	objPrefab_ = null;
		[SerializeField]	private UILabel		labCount_ = null;
		[SerializeField]	private GameObject	goAllCheck_ = null;
		[SerializeField]	private int			maxCount_ = 50;

		private List<uInviteItem>	items_ = new List<uInviteItem>();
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

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			goAllCheck_.SetActive(false);
			SetAddCount(0);

			GameManager.Instance.ShowLoading(true);
			FaceBookMgr.Ins.Login(delegate (bool _ok)
			{
				if (_ok)
				{
					FaceBookMgr.Ins.LoadInviteFriends(SetList);
				}
				else
				{
					GameManager.Instance.ShowLoading(false);
					UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NETWORK);
				}
			});

			return base.OnOpen(_value);
		}

		/// <summary>
		/// One row per friend, in list order; rows left from an earlier list are hidden.
		/// </summary>
		void SetList()
		{
			GameManager.Instance.ShowLoading(false);

			List<Revolt3.User.Data.FBFriend> list = GameManager.Instance.UserData.InviteFBFriendList;
			selectCount_ = 0;
			for (int i = 0; i < list.Count; i++)
			{
				if (i >= items_.Count)
				{
					Transform trans = Instantiate(objPrefab_).transform;
					trans.parent = grid_.transform;
					trans.localScale = Values.vector3One_;
					items_.Add(trans.GetComponent<uInviteItem>());
				}
				items_[i].Set(i);
				if (list[i].IsSelected)
					selectCount_++;
			}
			for (int i = list.Count; i < items_.Count; i++)
			{
				items_[i].Hide();
			}
			grid_.Reposition();

			SetAddCount(0);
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

		/// <summary>
		/// Selects every row up to the limit, or clears every row.
		/// </summary>
		public void OnClick_AllCheck()
		{
			bool check = !goAllCheck_.activeSelf;
			goAllCheck_.SetActive(check);

			int count = GameManager.Instance.UserData.InviteFBFriendList.Count;
			selectCount_ = 0;
			for (int i = 0; i < count; i++)
			{
				bool select = check && selectCount_ < maxCount_;
				items_[i].AllCheck(select);
				if (select)
					selectCount_++;
			}
			SetAddCount(0);
		}

		public void OnClick_Back()
		{
			OnBtnClose();
		}
	}
}
