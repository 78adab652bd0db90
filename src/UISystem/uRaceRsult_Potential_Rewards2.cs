/*
 * Runs a three-card lottery after a race. OnOpen shuffles the slot order and deals the lottery
 * rewards face-down. StartAni and the tween callbacks flip them up, flip them back after 1.8 s,
 * and then start the move tweens; FinishMove enables the cards. The first pick is free and reveals
 * entry 0. Each later pick asks for a yes/no confirmation with the cost shown, sends a paid
 * request, and shows the server's reward in SetLotteryResult. FinishTweenCount counts the three
 * tween callbacks per flip round. StepCount counts completed picks, and once it reaches 3,
 * FinishSelect offers no more cards.
 */
using UnityEngine;
using System.Collections;
using UISystem.Popup;
using Revolt3.Library;
using MyData.Data;
using Revolt3;
using Revolt3.UI.Card;
using Revolt3.Mode;
using LitJson;
using Boomlagoon.JSON;

namespace UISystem
{
	public class uRaceRsult_Potential_Rewards2 : SubUIBase
	{
		UIRaceRsultValue Value_;

		[SerializeField] GameObject ContinueBtn;
		[SerializeField] Main[] Reward					= new Main[3];
		[SerializeField] UIPanel[] Panel_RewardCard		= new UIPanel[3];
		[SerializeField] TweenTransform[] TweenTrans	= new TweenTransform[2];

		[SerializeField] GameObject[] OneMoreIcon				= new GameObject[3];
		[SerializeField] UILabel[] OneMoreValue				= new UILabel[3];

		/// <summary>
		/// -1 means unpicked; SendLotteryCost chooses between the free, second and third pick by
		/// checking these two in order.
		/// </summary>
		int FirstSelectedSlot_				= -1;
		int SecondSelectedSlot_				= -1;
		int FinishTweenCount;
		/// <summary>
		/// Slot clicked for a paid pick, kept until the confirmation and server reply come back,
		/// because ReceiveLotteryCost reads it.
		/// </summary>
		int SelectedSlot_;
		int StepCount;

		/// <summary>
		/// Display order of the lottery entries. It is not reset in OnOpen, so each open shuffles
		/// the previous order further.
		/// </summary>
		int[] Slot							= {0, 1, 2};

		public override eSubUI GetUIType () { return eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS2; }

		#region COROUTINE
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			if(ContinueBtn) { ContinueBtn.SetActive(false); }

			Value_		= (UIRaceRsultValue)_value;

			StepCount			= 0;
			FirstSelectedSlot_	= -1;
			SecondSelectedSlot_	= -1;

			bool l_PlayAni = true;

			UIPanel l_Panel = GetComponentInParent<UIPanel>();
			for(int i = 0; i < 3; ++i)
			{
				// Cards draw above the parent panel in slot order; e.g. a parent depth of 10 gives
				// 11, 12 and 13.
				Panel_RewardCard[i].depth	= l_Panel.depth + 1 + i;
			}

			if(Value_.GameMode_ == eGameMode.CAMPAIGN || Value_.GameMode_ == eGameMode.LIMIT)
			{
				if(CampaignMgr.Instance.Result.LotteryReward.Reward.Count >= 3)
				{
					// Five random swaps; a swap may pick the same index twice and change nothing.
					for(int i = 0; i < 5; ++i)
					{
						int l_Slot1			= Random.Range(0, 3);
						int l_Slot2			= Random.Range(0, 3);
						int l_Temp			= Slot[l_Slot1];
						Slot[l_Slot1]		= Slot[l_Slot2];
						Slot[l_Slot2]		= l_Temp;
					}

					for(int i = 0; i < 3; ++i)
					{
						ResultReward	l_Reward = CampaignMgr.Instance.Result.LotteryReward.Reward[Slot[i]];
						Reward[i].Set(l_Reward.Type, l_Reward.Index, l_Reward.Value);

						Reward[i].VisibleBack();
						Reward[i].EnableBtn(false);

						OneMoreIcon[i].SetActive(false);
					}
				}
				else
				{
					// Fewer than three lottery entries skips this screen with no animation.
					StartCoroutine(MoveNext());
					l_PlayAni = false;
				}
			}

			if(l_PlayAni)
			{
				StartCoroutine(StartAni());
			}

			yield return null;
		}
		#endregion

		public override void OnKeyEscape() { uExitMenu.Instance.Event_CancelBtn();	}

		IEnumerator StartAni()
		{
			yield return new WaitForSeconds(0.5f);

			FinishTweenCount = 0;
			for(int i = 0; i < 3; ++i)
			{
				Reward[i].StartTweenRotation(0.3f, true, FinishFrontRotation);
			}
		}

		/// <summary>
		/// Each of the three cards calls this when its tween ends, so the second round starts only
		/// after the third call.
		/// </summary>
		void FinishFrontRotation()
		{
			++FinishTweenCount;
			if(FinishTweenCount == 3)
			{
				StartCoroutine(StartBackRotation());
			}
		}

		IEnumerator StartBackRotation()
		{
			yield return new WaitForSeconds(1.8f);

			FinishTweenCount = 0;
			for(int i = 0; i < 3; ++i)
			{
				Reward[i].StartTweenRotation(0.3f, false, FinishBackRotation);
			}
		}

		void FinishBackRotation()
		{
			++FinishTweenCount;
			if(FinishTweenCount == 3)
			{
				// Move Forward
				for(int i = 0; i < 2; ++i)
				{
					TweenTrans[i].duration		= 1.5f;
					TweenTrans[i].ResetToBeginning();
					TweenTrans[i].PlayForward();
				}
			}
		}

		/// <summary>
		/// Public entry for the end of the move; enables all three cards and resets StepCount to
		/// zero before any pick.
		/// </summary>
		public void FinishMove()
		{
			for(int i = 0; i < 3; ++i)
			{
				Reward[i].EnableBtn(true);
			}

			StepCount = 0;
		}

		public void FinishSelect()
		{
			// After the third pick no card is offered again. Otherwise each card not yet picked as
			// the first or second one becomes clickable and shows the cost, formatted with group
			// separators (N0).
			if(StepCount != 3)
			{
				for(int i = 0; i < 3; ++i)
				{
					if(FirstSelectedSlot_ != i && SecondSelectedSlot_ != i)
					{
						Reward[i].EnableBtn(true);
						OneMoreIcon[i].SetActive(true);
						OneMoreValue[i].text = Constants.GlobalWeight_INT.SecondLotteryCost.ToString("N0");
					}
				}
			}

			if(ContinueBtn) { ContinueBtn.SetActive(true); }
		}

		/// <summary>
		/// Repeats the open or close call once per frame until it returns true.
		/// </summary>
		IEnumerator MoveNext()
		{
			bool l_Retry = true;
			while(l_Retry)
			{
				if(Value_.IsSuccess)
				{
					if(CampaignMgr.Instance.OpenRaceResult_LevelRewards(Value_))
					{
						l_Retry = false;
					}
				}
				else
				{
					if(UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, Value_)))
					{
						l_Retry = false;
					}
				}

				yield return new WaitForEndOfFrame();
			}
		}
		#region [ BUTTON EVENTS ]
		public void OnClick_Continue()
		{
			if(Value_.IsSuccess)
			{
				CampaignMgr.Instance.OpenRaceResult_LevelRewards(Value_);
			}
			else
			{
				UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, Value_));
			}
		}

		public void OnClick_RewardCard1() { SendLotteryCost(0); }
		public void OnClick_RewardCard2() { SendLotteryCost(1); }
		public void OnClick_RewardCard3() { SendLotteryCost(2); }

		/// <summary>
		/// A free first pick always reveals lottery entry 0 in the clicked slot, whatever the dealt
		/// order. It then disables every card until FinishSelect runs.
		/// </summary>
		void SendLotteryCost(int _Slot)
		{
			if(FirstSelectedSlot_ == -1)
			{
				FirstSelectedSlot_ = _Slot;

				ResultReward	l_Reward = CampaignMgr.Instance.Result.LotteryReward.Reward[0];
				Reward[_Slot].Set(l_Reward.Type, l_Reward.Index, l_Reward.Value);

				Reward[_Slot].StartTweenRotation(0.3f, true, FinishSelect);
				Reward[_Slot].OnClick_Select();

				for(int i = 0; i < 3; ++i)
				{
					Reward[i].EnableBtn(false);
					OneMoreIcon[i].SetActive(false);
				}

				++StepCount;
				Reward[_Slot].OnClick_Select();
			}
			else if(SecondSelectedSlot_ == -1)
			{
				// SecondSelectedSlot_ is set only when the player confirms, so choosing No leaves
				// the pick state unchanged.
				SelectedSlot_ = _Slot;

				string l_Str = GameManager.GetString(11298);
				uMsgBox_YesNo.Value l_Value = new uMsgBox_YesNo.Value(l_Str, eCautionButtonType.YES_NO, SendLotteryCost_2nd, null);
				// The message uses the cost text already shown on that card's label.
				l_Value.msg_ = string.Format(GameManager.GetString(11299), OneMoreValue[SelectedSlot_].text);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, l_Value);
			}
			else
			{
				SelectedSlot_ = _Slot;

				string l_Str = GameManager.GetString(11298);
				uMsgBox_YesNo.Value l_Value = new uMsgBox_YesNo.Value(l_Str, eCautionButtonType.YES_NO, SendLotteryCost_3rd, null);
				l_Value.msg_ = string.Format(GameManager.GetString(11299), OneMoreValue[SelectedSlot_].text);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, l_Value);
			}
		}

		void SendLotteryCost_2nd()
		{
			SecondSelectedSlot_		= SelectedSlot_;
			// true for the second pick and false for the third; both replies go to
			// ReceiveLotteryCost.
			CampaignMgr.Instance.SendLotteryCost(true, ReceiveLotteryCost);
		}

		void SendLotteryCost_3rd()
		{
			CampaignMgr.Instance.SendLotteryCost(false, ReceiveLotteryCost);
		}
		#endregion

		void ReceiveLotteryCost(NetworkManager.HttpResult _err, JSONObject _json)
		{
			SetLotteryResult(SelectedSlot_, _err, _json);
		}

		void SetLotteryResult(int _Slot, NetworkManager.HttpResult _err, JSONObject _json)
		{
			if(_err == NetworkManager.HttpResult.Success)
			{
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_RaceEnd, Constants.Ananlytics.Label_PotentialReward, Constants.Ananlytics.Value_Count);
				GameManager.Instance.UserData.FromJsonObjectChangeMoney(_json);

				bool IsInvenChanged = GameManager.Instance.UserData.FromJsonObjectInven(_json);

				if(IsInvenChanged)
				{
					GameManager.Instance.UserData.InitCargoList();
				}

				if(_json.ContainsKey("rnditem"))
				{
					JSONObject l_Json = _json.GetObject("rnditem");
					// Enum.Parse throws if RewardType names no eRewardType member.
					eRewardType  l_rewardType = (eRewardType)System.Enum.Parse(typeof(eRewardType), l_Json.GetString("RewardType"));

					Reward[_Slot].Set( l_rewardType, (int)l_Json.GetNumber("RewardID"), (int)l_Json.GetNumber("RewardValue"));
				}
				else
				{
					// With no "rnditem" in the reply, lottery entry 1 is shown instead.
					ResultReward	l_Reward = CampaignMgr.Instance.Result.LotteryReward.Reward[1];
					Reward[_Slot].Set(l_Reward.Type, l_Reward.Index, l_Reward.Value);
				}

				Reward[_Slot].OnClick_Select();
				Reward[_Slot].StartTweenRotation(0.3f, true, FinishSelect);

				for(int i = 0; i < 3; ++i)
				{
					Reward[i].EnableBtn(false);
					OneMoreIcon[i].SetActive(false);
				}

				// Completes a paid pick; FinishSelect, called after the flip, reads this count.
				++StepCount;
			}
			else
			{
				// On failure StepCount does not advance, and a failed first paid pick frees its
				// card again, so the next pick is sent as the first paid one.
				if(StepCount == 1)
				{
					SecondSelectedSlot_ = -1;
				}
				UIManager.OpenErrorPopup(_err);
			}	
		}
	}
}
