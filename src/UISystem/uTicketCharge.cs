using System.Collections;
using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The box shown when a race cannot start for lack of tickets: the mode's ticket type (battery,
	/// ticket), how many are held of the max, and the time until they are full again. With a limit
	/// stage id, it tells that the stage has no plays left today.
	/// </summary>
	public class uTicketCharge : SubUIBase
	{
		public class Value : UIValueBase
		{
			public eGameMode mode_;
			public int stageID_;

			public Value(eGameMode _mode, int _stageID = 0)
			{
				mode_ = _mode;
				stageID_ = _stageID;
			}
		}

		[SerializeField] private UILabel labTitle_;
		[SerializeField] private UILabel labMsg_;
		[SerializeField] private UILabel labCount_;
		[SerializeField] private Revolt3.UI.uTimer timer_;

		public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_TICKETS_REFRESH; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value value = (Value)_value;
			eTicketType type = DataManager.GetRV3_ModeTable((int)value.mode_).ERType;

			labTitle_.text = GameManager.GetEnumString(type.ToString());

			if (value.mode_ == eGameMode.LIMIT && value.stageID_ != 0)
			{
				labMsg_.text = GameManager.GetEnumString("ERR_NOT_ENOUGH_PLAY_COUNT");
			}
			else if (type == eTicketType.Battery)
			{
				labMsg_.text = GameManager.GetEnumString("ERR_NOT_ENOUGH_BATTERY");
			}
			else
			{
				labMsg_.text = GameManager.GetEnumString("ERR_NOT_ENOUGH_TICKET");
			}

			Revolt3.User.Data.Battery battery;
			int count = 0;
			int max = 0;
			if (GameManager.Instance.UserData.MyInfo.battery.TryGetValue(type, out battery))
			{
				count = battery.Count;
				max = battery.Max;
			}
			labCount_.text = Values.MakeString(count.ToString(), " / ", max.ToString());

			// The timer counts on the realtime clock to the moment the tickets are full.
			timer_.SetEndTime(Time.realtimeSinceStartup + GameManager.Instance.UserData.BatteryFullChargeTime(type));

			yield return null;
		}

		public void OnClick_Confirm()
		{
			OnBtnClose();
		}
	}
}
