using UnityEngine;
using Revolt3;
using UISystem.DailyMission;

namespace UISystem.Lobby
{
	/// <summary>
	/// The lobby screens' top bar: coins, gems and BP (kept up to date as they change), the tickets,
	/// the free-video menu, the new mission and new mail marks, and the shop, option and daily
	/// mission buttons.
	/// </summary>
	public class uTopBar : MonoBehaviour
	{
		public uFreeWatch freeWatch_;
		public uTicketSet ticketSet_;

		[SerializeField] private UILabel	labCoin_;
		[SerializeField] private UILabel	labGem_;
		[SerializeField] private UILabel	labBp_;
		[SerializeField] private GameObject	objNewMission_;
		[SerializeField] private GameObject	objNewMail_;

		private int coin_	= -1;
		private int gem_	= -1;
		private int bp_		= -1;

		void Update()
		{
			Revolt3.User.Data userData = GameManager.Instance.UserData;
			if (userData == null || userData.MyInfo == null)
				return;

			if (coin_ != userData.Coin)
			{
				coin_ = userData.Coin;
				labCoin_.text = coin_.ToString("#,0");
			}
			if (gem_ != userData.Gem)
			{
				gem_ = userData.Gem;
				labGem_.text = gem_.ToString("#,0");
			}
			if (bp_ != userData.Bp)
			{
				bp_ = userData.Bp;
				labBp_.text = bp_.ToString("#,0");
			}
		}

		/// <summary>
		/// The mark shows while a daily mission is done and its reward not yet taken.
		/// </summary>
		public void SetNewMission()
		{
			bool isNew = false;
			for (int i = 0; i < MissionInfo.List.Count; ++i)
			{
				if (MissionInfo.List[i].clear == false && MissionInfo.List[i].count >= MissionInfo.List[i].goal)
					isNew = true;
			}
			objNewMission_.SetActive(isNew);
		}

		public void SetNewMail()
		{
			objNewMail_.SetActive(GameManager.Instance.UserData.MailCount > 0);
		}

		#region OnClick
		public void OnClick_Shop()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_MAIN);
		}

		public void OnClick_Option()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_OPTION);
		}

		public void OnClick_Mission()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_DAILYMISSION);
		}
		#endregion
	}
}
