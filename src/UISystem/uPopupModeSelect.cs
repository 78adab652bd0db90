using System.Collections;
using UISystem.SelectMode;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Mode select popup: the campaign, limit, multiplayer and WGP cards. The value's mode is the
	/// card the list centres on; the guide flag points the player at the campaign card.
	/// </summary>
	public class uPopupModeSelect : SubUIBase
	{
		[SerializeField] private uCampaignRace campaign_;
		[SerializeField] private uLimitRace limit_;
		[SerializeField] private uMultiplayRace multiplay_;
		[SerializeField] private uWGPRace wgp_;

		[SerializeField] private UICenterOnChild centerOn_;
		[SerializeField] private GameObject objGuide_;

		private Value myValue_;

		public class Value : UIValueBase
		{
			public eGameMode mode_;
			public bool isGuide_;

			public Value(eGameMode _mode)
			{
				mode_ = _mode;
				isGuide_ = false;
			}

			public Value(eGameMode _mode, bool _isGuide)
			{
				mode_ = _mode;
				isGuide_ = _isGuide;
			}
		}

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_SELECT_MODE;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// Opened without a value (from the bottom bar), it starts on the campaign card.
			myValue_ = _value as Value;
			if (myValue_ == null)
			{
				myValue_ = new Value(eGameMode.CAMPAIGN);
			}

			campaign_.Init();
			limit_.Init();
			multiplay_.Init();
			wgp_.Init();

			objGuide_.SetActive(myValue_.isGuide_);

			Transform card = GetCard(myValue_.mode_);
			if (card != null)
			{
				centerOn_.CenterOn(card);
			}

			return base.OnOpen(_value);
		}

		Transform GetCard(eGameMode _mode)
		{
			switch (_mode)
			{
				case eGameMode.NONE:
				case eGameMode.CAMPAIGN:
					return campaign_.transform;
				case eGameMode.LIMIT:
					return limit_.transform;
				case eGameMode.MULTIPLAY:
					return multiplay_.transform;
				case eGameMode.WGP:
					return wgp_.transform;
			}
			return null;
		}

		public void OnClick_IGP()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_IGP);
		}

		public void OnClick_Back()
		{
			OnBtnClose();
		}
	}
}
