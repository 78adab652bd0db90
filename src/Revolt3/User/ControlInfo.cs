using UnityEngine;

namespace Revolt3.User
{
	/// <summary>
	/// The chosen control scheme with its acceleration-hold and assistance switches. Each change is
	/// written to PlayerPrefs at once; Load reads them back.
	/// </summary>
	public class ControlInfo
	{
		/// <summary>
		/// Control schemes in the order of the option page's rows; each name is also the name of the
		/// scheme's preview prefab.
		/// </summary>
		public enum TYPE
		{
			ButtonA = 0,
			ButtonB,
			ButtonB_Flip,
			ButtonC,
			ButtonD,
			TiltA,
			TiltA_Flip,
			TiltB,
			Wheel,
			Wheel_Flip,
			Sliding,
			Num
		}

		const string KeyType = "Option_ControlType";
		const string KeyAccHold = "Option_AccHold";
		const string KeyAssistance = "Option_Assistance";

		private TYPE type_ = TYPE.ButtonA;
		private bool isAccHold_ = false;
		private bool isAssistance_ = true;

		public TYPE Type
		{
			get { return type_; }
			set
			{
				type_ = value;
				PlayerPrefs.SetInt(KeyType, (int)value);
			}
		}

		public bool IsAccHold
		{
			get { return isAccHold_; }
			set
			{
				isAccHold_ = value;
				PlayerPrefs.SetInt(KeyAccHold, value ? 1 : 0);
			}
		}

		public bool IsAssistance
		{
			get { return isAssistance_; }
			set
			{
				isAssistance_ = value;
				PlayerPrefs.SetInt(KeyAssistance, value ? 1 : 0);
			}
		}

		/// <summary>
		/// ButtonA, ButtonD, TiltB and Sliding accelerate by themselves.
		/// </summary>
		public bool IsAutoAcc
		{
			get
			{
				return type_ == TYPE.ButtonA || type_ == TYPE.ButtonD || type_ == TYPE.TiltB || type_ == TYPE.Sliding;
			}
		}

		public void Load()
		{
			type_ = (TYPE)PlayerPrefs.GetInt(KeyType, (int)TYPE.ButtonA);
			isAccHold_ = PlayerPrefs.GetInt(KeyAccHold, 0) == 1;
			isAssistance_ = PlayerPrefs.GetInt(KeyAssistance, 1) == 1;
		}
	}
}
