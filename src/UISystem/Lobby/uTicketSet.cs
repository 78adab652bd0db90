using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem.Lobby
{
	/// <summary>
	/// The tickets on the top bar (battery, ticket, token; arrays indexed by eTicketType): small
	/// counters for the types the screen shows, or one big counter with its full-charge time for
	/// the type a mode popup spends. The counts follow the charge as time passes.
	/// </summary>
	public class uTicketSet : MonoBehaviour
	{
		[SerializeField] private GameObject[]	objSmall_;
		[SerializeField] private UILabel[]		labSmallCount_;
		[SerializeField] private GameObject[]	objBig_;
		[SerializeField] private UILabel[]		labBigCount_;
		[SerializeField] private UILabel[]		labBigTime_;

		private eTicketType[]	smallTypes_	= new eTicketType[0];
		private bool			isBig_		= false;
		private eTicketType		bigType_;

		/// <summary>
		/// Shows the small counters of _types and hides the rest and the big counter.
		/// </summary>
		public void SetActiveSmallObj(eTicketType[] _types)
		{
			smallTypes_ = _types;
			SetActiveSmallObj();
		}

		/// <summary>
		/// Back to the small counters last given (after a mode popup closes).
		/// </summary>
		public void SetActiveSmallObj()
		{
			isBig_ = false;
			for (int i = 0; i < objSmall_.Length; ++i)
			{
				objSmall_[i].SetActive(System.Array.IndexOf(smallTypes_, (eTicketType)i) >= 0);
				objBig_[i].SetActive(false);
			}
			Refresh();
		}

		public void SetActiveBigObj(eTicketType _type)
		{
			isBig_ = true;
			bigType_ = _type;
			for (int i = 0; i < objBig_.Length; ++i)
			{
				objSmall_[i].SetActive(false);
				objBig_[i].SetActive(i == (int)_type);
			}
			Refresh();
		}

		void Update()
		{
			Refresh();
		}

		private void Refresh()
		{
			Revolt3.User.Data userData = GameManager.Instance.UserData;
			if (userData == null || userData.MyInfo == null)
				return;

			for (int i = 0; i < labSmallCount_.Length; ++i)
			{
				eTicketType type = (eTicketType)i;
				Revolt3.User.Data.Battery battery;
				if (userData.MyInfo.battery.TryGetValue(type, out battery) == false)
					continue;

				string count = Values.MakeString(battery.Count.ToString(), "/", battery.Max.ToString());
				labSmallCount_[i].text = count;
				labBigCount_[i].text = count;

				if (isBig_ && type == bigType_)
				{
					// Time left until the type is full, as mm:ss; empty when it is full.
					long sec = battery.FullChargeTime;
					labBigTime_[i].text = sec > 0 ? string.Format("{0:00}:{1:00}", sec / 60, sec % 60) : string.Empty;
				}
			}
		}
	}
}
