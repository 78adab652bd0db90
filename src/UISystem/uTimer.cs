/*
 * Shows a countdown across an array of bold labels, each holding a two-digit number and a unit
 * suffix. Init picks a layout from the array length and places the labels one after another.
 * SetTimer later switches layouts by the remaining time, so a three-slot timer shows days whenever
 * a day remains and hours otherwise. Values are written only when their count matches the number
 * of slots.
 */
using UnityEngine;
using Revolt3;

namespace UISystem
{
	public class uTimer : MonoBehaviour
	{
		public enum eScale
		{
			Days4 = 0,//Days, Hour, Minute, Second.
			Days3,//Days, Hour, Minute.
			Hours3,//Hour, Minute, Second.
			Days2,//Days, Hour.
			Hours2,//Hour, Minute.
			Min2,//Minute, Second.
		}

		[SerializeField] private uBoldLabel[] time_;
		[SerializeField] private float spacePos_;
		[SerializeField] private float spaceFont_;
		private eScale timerScale_;
		private bool init_;



		/// <summary>
		/// X of the last label's end, offset by this object's own local x.
		/// </summary>
		public float endPos_ { get { return transform.localPosition.x + time_[time_.Length - 1].endPosX_; } }



		public void Init()
		{
			// Four or more slots use the full layout; with fewer than two slots nothing is laid
			// out and init_ stays false.
			if (time_.Length >= 4) {
				Init(eScale.Days4);
			}
			else if (time_.Length >= 3) {
				Init(eScale.Hours3);
			}
			else if (time_.Length >= 2) {
				Init(eScale.Min2);
			}
		}

		public void Init(eScale _scale)
		{
			string[] l_timeText;
			if (_scale == eScale.Days4) l_timeText = new string[] { Constants.STR.TimeD, Constants.STR.TimeH, Constants.STR.TimeM, Constants.STR.TimeS };
			else if (_scale == eScale.Days3) l_timeText = new string[] { Constants.STR.TimeD, Constants.STR.TimeH, Constants.STR.TimeM };
			else if (_scale == eScale.Hours3) l_timeText = new string[] { Constants.STR.TimeH, Constants.STR.TimeM, Constants.STR.TimeS };
			else if (_scale == eScale.Days2) l_timeText = new string[] { Constants.STR.TimeD, Constants.STR.TimeH };
			else if (_scale == eScale.Hours2) l_timeText = new string[] { Constants.STR.TimeH, Constants.STR.TimeM };
			else l_timeText = new string[] { Constants.STR.TimeM, Constants.STR.TimeS };

			Vector3 l_pos = Values.vector3Zero_;
			for (var i = 0; i < l_timeText.Length; ++i) {
				// 원하는 갯수보다 많을 경우 오브젝트가 부족할 수 있기 때문에 예외처리.
				if (i >= time_.Length) break;
				time_[i].transform.localPosition = l_pos;
				// Each label is measured with the sample value 99 plus its unit so that any
				// two-digit number fits the layout; the next label starts at this one's end plus
				// spacePos_.
				time_[i].Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Small, Values.MakeString("99", l_timeText[i]), spaceFont_);
				l_pos.x = time_[i].endPosX_ + spacePos_;
			}
			timerScale_ = _scale;
			init_ = true;
		}

		public void Set(System.TimeSpan _timer)
		{
			SetTimer(_timer.Days, _timer.Hours, _timer.Minutes, _timer.Seconds);
		}

		public void Set(float _remainTime)
		{
			SetTimer(DateClass.ToDay(_remainTime), DateClass.ToHour(_remainTime), DateClass.ToMinute(_remainTime), DateClass.ToSecond(_remainTime));
		}

		private void SetTimer(int _day, int _hour, int _min, int _sec)
		{
			// All four parts are passed here, but SetValue writes them only when there are exactly
			// four slots.
			if (time_.Length >= 4) {
				SetValue(_day, _hour, _min, _sec);
			}
			else if (time_.Length >= 3) {
				// E.g. 1 day 3 hours switches to day-hour-minute, and 0 days 5 hours uses
				// hour-minute-second; the layout is rebuilt only when it changes.
				if (_day > 0) {
					if (timerScale_ != eScale.Days3) { Init(eScale.Days3); }
					SetValue(_day, _hour, _min);
				}
				else {
					if (timerScale_ != eScale.Hours3) { Init(eScale.Hours3); }
					SetValue(_hour, _min, _sec);
				}
			}
			else if (time_.Length >= 2) {
				// Two slots step down from day-hour to hour-minute to minute-second as the larger
				// units reach zero; e.g. 7 minutes 5 seconds shows 07 and 05.
				if (_day > 0) {
					if (timerScale_ != eScale.Days2) { Init(eScale.Days2); }
					SetValue(_day, _hour);
				}
				else if (_hour > 0) {
					if (timerScale_ != eScale.Hours2) { Init(eScale.Hours2); }
					SetValue(_hour, _min);
				}
				else {
					if (timerScale_ != eScale.Min2) { Init(eScale.Min2); }
					SetValue(_min, _sec);
				}
			}
		}

		private void SetValue(params int[] _date)
		{
			// Builds the layout on first use when Set comes before any Init.
			if (!init_) { Init(); }
			if (_date.Length != time_.Length) return;
			for (var i = 0; i < _date.Length; ++i) {
				// Each part is zero-padded to two digits, and values of 100 or more print in full.
				time_[i].bigText_ = _date[i].ToString("00");
			}
		}
	}
}
