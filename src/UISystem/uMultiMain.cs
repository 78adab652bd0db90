using UnityEngine;
using System.Collections;
using Revolt3;
using Revolt3.Mode;
using Revolt3.UI.Multi;

namespace UISystem
{
	/// <summary>
	/// Multiplayer popup. The main page holds the season header, the reward lists, the track
	/// info with the match button and the player's car; the matching page the joined players
	/// and the countdown. The widgets fill themselves from MultiMgr.
	/// </summary>
	public class uMultiMain : SubUIBase
	{
		public enum eTYPE
		{
			Main,
			Matching,
		}

		public class Value : UIValueBase
		{
			public eTYPE type_;

			public Value(eTYPE _type)
			{
				type_ = _type;
			}
		}

		[SerializeField] private uMainTop			top_;
		[SerializeField] private uMainReward		reward_;
		[SerializeField] private uMainTrackInfo		trackInfo_;
		[SerializeField] private uMainMyCar			myCar_;
		[SerializeField] private uMatching			matching_;

		private eTYPE type_;

		/// <summary>
		/// The match state when the main page showed; a change means a room was joined.
		/// </summary>
		private MultiMgr.eSTATE openState_;

		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_MULTI_MAIN; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// Opened without a value, it shows the main page.
			Value value = _value as Value;
			SetType(value != null ? value.type_ : eTYPE.Main);

			return base.OnOpen(_value);
		}

		public override bool IsHideParentUI()
		{
			return true;
		}

		void SetType(eTYPE _type)
		{
			type_ = _type;
			openState_ = MultiMgr.Instance.State_;

			bool isMain = _type == eTYPE.Main;
			top_.gameObject.SetActive(isMain);
			reward_.gameObject.SetActive(isMain);
			trackInfo_.gameObject.SetActive(isMain);
			myCar_.gameObject.SetActive(isMain);
			matching_.gameObject.SetActive(!isMain);
		}

		void Update()
		{
			// The match button sends the join request; from then on MultiMgr's state moves on,
			// and the matching page follows it to the race.
			if (type_ == eTYPE.Main && MultiMgr.Instance.State_ != openState_)
			{
				SetType(eTYPE.Matching);
			}
		}

		/// <summary>
		/// The matching page is left for the main page, leaving the room; the main page closes as
		/// usual.
		/// </summary>
		public override void OnBtnClose()
		{
			if (type_ == eTYPE.Matching)
			{
				MultiMgr.Instance.ExitRoom();
				SetType(eTYPE.Main);
				return;
			}

			base.OnBtnClose();
		}

		public void OnClick_Back()
		{
			OnBtnClose();
		}
	}
}
