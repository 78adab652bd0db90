/*
 * A rank picker popup for WGP mode. Opening it places the scroll panel above its parent panel,
 * greys out ranks C and B, and starts GPMgr's unlock check, whose callback only sets a flag.
 * Update applies the unlock results once this popup is the current sub UI. Picking a rank stores
 * it and requests that rank's WGP info. On success the reply is loaded into GPMgr, the rank is
 * recorded in curGpxCarRank and the WGP mode popup opens; a failure opens an error popup.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;

namespace UISystem {

	public class uPopupModeSelectWgpRank : SubUIBase {
		
		private MyData.Data.eCarRankType selectedCarType;
		[SerializeField] private UIPanel panelScroll_;

		public override bool	IsHideParentUI(){ return(true); }
		public override eSubUI	GetUIType(){ return(eSubUI.SU_POPUP_SELECT_WGP_RANK); }

		public override IEnumerator	OnOpen(UIValueBase _value)
		{
			int depth = NGUITools.FindInParents<UIPanel>(gameObject).depth;
			panelScroll_.depth = depth + 1;
			// D is never greyed out here, while C and B wait for the unlock check.
			SetEnableEnterRank(MyData.Data.eCarRankType.B, false);
			SetEnableEnterRank(MyData.Data.eCarRankType.C, false);
			CheckUnlockRank();
			return(base.OnOpen(_value));
		}
		
		// event
		public void OnClick_WgpRankD()
		{
			selectedCarType = MyData.Data.eCarRankType.D;
			GPMgr.Instance.SendWGPInfo("D", ReceiveWGPInfo);
		}
		
		public void OnClick_WgpRankC()
		{
			selectedCarType = MyData.Data.eCarRankType.C;
			GPMgr.Instance.SendWGPInfo("C", ReceiveWGPInfo);
		}
		
		public void OnClick_WgpRankB()
		{
			selectedCarType = MyData.Data.eCarRankType.B;
			GPMgr.Instance.SendWGPInfo("B", ReceiveWGPInfo);
		}

		private void ReceiveWGPInfo(NetworkManager.HttpResult _err, JSONObject _json)
		{
			if(_err == NetworkManager.HttpResult.Success){
				GPMgr.Instance.WGPInfo_.FromJsonObject(_json);
				OpenSubUI();
			}
			else{
				UIManager.OpenErrorPopup(_err);
			}
		}

		// interface
		public void CheckUnlockRank()
		{
			StartCoroutine(GPMgr.Instance.CheckClassUnlock(TryUnlock));
		}

		// private
		private bool tryingUnlock_ = false;
		void Update () {
			// The flag stays set while another sub UI is on top, so the unlock results are applied
			// when this popup is current again.
			if (tryingUnlock_ && UIManager.Instance.GetCurSubUIType() == eSubUI.SU_POPUP_SELECT_WGP_RANK) {
				SetEnableEnterRank(MyData.Data.eCarRankType.B, GPMgr.Instance.unlockedClassB);
				SetEnableEnterRank(MyData.Data.eCarRankType.C, GPMgr.Instance.unlockedClassC);
				tryingUnlock_ = false;
			}
		}

		public void TryUnlock()
		{
			tryingUnlock_ = true;
		}	

		private void OpenSubUI()
		{
			GPMgr.Instance.curGpxCarRank = selectedCarType;
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_WGP);
		}

		private void SetEnableEnterRank(MyData.Data.eCarRankType rank, bool bEnable)
		{
			Transform rankPos = null;

			switch (rank)
			{
			    case MyData.Data.eCarRankType.D:
				rankPos = transform.FindChild("Popup_Bg/Scroll View/Grid/Rank_D");
				break;
			    case MyData.Data.eCarRankType.C:
				rankPos = transform.FindChild("Popup_Bg/Scroll View/Grid/Rank_C");
				break;
			    case MyData.Data.eCarRankType.B:
				rankPos = transform.FindChild("Popup_Bg/Scroll View/Grid/Rank_B");
				break;
			}
			
			// Turning the collider off stops clicks on the entry, and its icons are also drawn at
			// half alpha.
			rankPos.GetComponent<BoxCollider>().enabled = bEnable;
			
			Transform iconGroup = rankPos.FindChild("icon_group");
			UIWidget[] widgets = iconGroup.GetComponentsInChildren<UIWidget>();
			
			foreach(UIWidget widget in widgets){
				widget.color = bEnable ? Color.white : new Color(1,1,1, 0.5f);
			}
		}
	}
}
