using System.Collections;
using Boomlagoon.JSON;
using MyData.Data;
using UISystem.Mail;
using UnityEngine;

namespace UISystem
{
    /*
     * 익스클루시브 아이템 결과 팝업
     */
    /// <summary>
    /// What a draw gave: one row per item of the reply's "items" array, under the title of the
    /// draw type.
    /// </summary>
    public class uPopupExclusiveItems_Result : SubUIBase
    {
        public class Value : UIValueBase
        {
            /// <summary>
            /// The whole draw reply as JSON text.
            /// </summary>
            public string json_;
            public RV3_DrawingTable table_;

            public Value(string _json, RV3_DrawingTable _table)
            {
                json_ = _json;
                table_ = _table;
            }
        }

        [SerializeField]
        private GameObject[] objTitle_;
        [SerializeField]
        private UIPanel panelScroll_;
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private GameObject objPrefab_;

        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_EXCLUSIVE_ITEMS_RESULT; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            Value value = (Value)_value;

            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;

            // objTitle_ is indexed by draw type: standard, premium, VIP.
            for (int i = 0; i < objTitle_.Length; i++)
            {
                objTitle_[i].SetActive(i == (int)value.table_.DrawingType);
            }

            JSONArray items = JSONObject.Parse(value.json_).GetArray("items");
            for (int i = 0; i < items.Length; i++)
            {
                JSONObject item = items[i].Obj;

                Transform trans = Instantiate(objPrefab_).transform;
                trans.parent = grid_.transform;
                trans.localScale = Values.vector3One_;
                trans.gameObject.SetActive(true);

                eRewardType type = (eRewardType)System.Enum.Parse(typeof(eRewardType), item.GetString("RewardType"));
                trans.GetComponent<uStashReward>().Set(type, (int)item.GetNumber("RewardValue"), (int)item.GetNumber("RewardID"));
            }
            grid_.Reposition();

            return base.OnOpen(_value);
        }

        public void OnClick_OK()
        {
            OnBtnClose();
        }
    }
}
