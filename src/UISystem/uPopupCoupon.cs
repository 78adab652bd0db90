/*
 * A coupon popup that checks the typed code locally and only then sends it to the server. It shows
 * a popup for success, or one with the result code and response.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using Boomlagoon.JSON;

namespace UISystem
{
	public class uPopupCoupon : SubUIBase {

		[SerializeField]
		private UIInput	inputCoupon_;

		public override eSubUI	GetUIType(){ return eSubUI.SU_POPUP_COUPON; }

		// event handler
		public void OnClick_Save()
		{
			if( IsValidCode(inputCoupon_.value) ) {
				Revolt3.NetworkManager.Instance.SendEventCoupon(inputCoupon_.value, ResultEventCoupon);
			}else{
				UIManager.OpenErrorPopup("invalid coupon code");
			}
		}

		public void ResultEventCoupon(Revolt3.NetworkManager.HttpResult result, JSONObject json)
		{
			if (result == Revolt3.NetworkManager.HttpResult.Success) {
				Debug.Log("OnSuccessEventCoupon()");

				UIManager.Instance.CloseSubUI(() =>
					UIManager.OpenPopup("success", "coupon input success"));
			} else {
				UIManager.OpenPopup(result.ToString(), json.ToString());
			}
		}

		private bool IsValidCode(string couponCode)
		{
			string val = string.Empty;
			string check = string.Empty;

			// The last dash-separated piece is the check value, and the rest, rejoined with
			// dashes, is hashed. For example, "AB-CD-EF12" gives val "AB-CD" and check "ef12", and
			// a code with no dash fails.
			string[] strSplit = couponCode.Split('-');

			if (strSplit.Length <= 1) return false;

			for (int i = 0; i < strSplit.Length; ++i)
			{
				if (i == strSplit.Length - 1)
				{
					check = strSplit[i];
					check = check.ToLower();
					break;
				}

				val += strSplit[i];

				if (i >= 0 && i < strSplit.Length - 2)
					val += "-";
			}

			string refValue = string.Empty;
			
			Crc32 crc = new Crc32();
			byte[] hashValue = crc.ComputeHash(Encoding.UTF8.GetBytes(val));

			foreach (byte hashPiece in hashValue)
			{
				// Each byte becomes two lower-case hex digits and is matched against the lowered
				// check, so case does not matter in the check piece.
				refValue += hashPiece.ToString("x2").ToLower();
			}
			
			Debug.Log("(checkValue: " + val + ") hash: " + refValue + ", targetHash: " + check);
			return refValue.Equals(check);
		}
	}
}
