using MyData.Data;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Bottom of the mode and car select popups: the campaign (and limit) stage part or the GP
	/// part, by mode, and the start button with the tickets a start spends (objTicket_ indexed by
	/// eTicketType).
	/// </summary>
	public class uBottomMenu : MonoBehaviour
	{
		public Mode.Campaign.uBottomMenu	campaignMenu_;
		public Mode.GP.uBottomMenu			gpMenu_;

		[SerializeField] private GameObject[]	objTicket_;
		[SerializeField] private UILabel		labTicketCount_;

		public void SetMode(eGameMode _mode)
		{
			campaignMenu_.gameObject.SetActive(_mode == eGameMode.CAMPAIGN || _mode == eGameMode.LIMIT);
			gpMenu_.gameObject.SetActive(_mode == eGameMode.IGP || _mode == eGameMode.WGP);
		}

		/// <summary>
		/// A campaign stage: its mission and race type, and its battery cost on the start button.
		/// </summary>
		public void Set(RV3_CampaignModeTable _table, bool _tutorial)
		{
			SetMode(eGameMode.CAMPAIGN);
			campaignMenu_.Set(_table, _tutorial);
			SetStartButton(eTicketType.Battery, _table.EnterBattery);
		}

		public void SetStartButton(eTicketType _type, int _count)
		{
			for (int i = 0; i < objTicket_.Length; ++i)
			{
				objTicket_[i].SetActive(i == (int)_type);
			}
			labTicketCount_.text = _count.ToString();
		}
	}
}
