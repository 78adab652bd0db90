/*
 * Shows one way to obtain an item and acts on clicks. One Set overload takes a ready message and
 * selection flag. The other takes a condition type plus a detail id and builds the message and
 * lock state itself. Campaign and limit conditions look that id up in the campaign table for
 * chapter, stage and group. A click on an unlocked item opens the popup for its type, while a
 * click on a locked one shows a message box for campaign and limit types only.
 */
using UnityEngine;
using Revolt3;
using Data = MyData.Data;

namespace UISystem
{
    public class uConditionItem : MonoBehaviour
    {
        #region SerializeField
        [SerializeField]
        GameObject objSelect_;

        [SerializeField]
        GameObject objLock_;

        [SerializeField]
        GameObject objTimer_;

        [SerializeField]
        UILabel labMsg_;

        [SerializeField]
        uTimer timer_;
        #endregion

        /// <summary>
        /// Kept from the last Set so the click handlers know which popup or lock message to open.
        /// </summary>
        Data.eGetConditionType type_;

        /// <summary>
        /// Campaign table key; only the type-and-id Set assigns it.
        /// </summary>
        int detailCondition_;

        public void Set(Data.eGetConditionType _type, string _msg, bool _select)
        {
            type_ = _type;

            labMsg_.text = _msg;

            // None hides the message and both markers; otherwise the caller's flag picks between
            // the select and lock markers.
            if (type_ == Data.eGetConditionType.None)
            {
                labMsg_.cachedGameObject.SetActive(false);
                objSelect_.SetActive(false);
                objLock_.SetActive(false);
            }
            else if (_select)
            {
                objSelect_.SetActive(true);
                objLock_.SetActive(false);
            }
            else
            {
                objSelect_.SetActive(false);
                objLock_.SetActive(true);
            }
        }

        public void Set(Data.eGetConditionType _type, int _detailCondition)
        {
            type_ = _type;
            detailCondition_ = _detailCondition;

            labMsg_.text = GetConditionMsg();

            SetLockItem();
        }

        void SetLockItem()
        {
            // Types other than None, campaign and limit keep select true, so shop, drawing and
            // event conditions show as open.
            bool select = true;

            if (type_ == Data.eGetConditionType.None)
            {
                labMsg_.cachedGameObject.SetActive(false);
                objSelect_.SetActive(false);
                objLock_.SetActive(false);
                return;
            }
            else if(type_ == Data.eGetConditionType.CampaignMode)
            {
                int chapter = GetChapter();
                int stage = GetStage();

                // Open when progress is past the required chapter, or in that chapter with the
                // stage reached: for a required 3-2, progress 3-2 or 4-1 opens it and 3-1 does
                // not.
                select = GameManager.Instance.UserData.ProgressChapterNum > chapter ||
                    (GameManager.Instance.UserData.ProgressChapterNum == chapter) && (GameManager.Instance.UserData.ProgressStageNum >= stage);
            }
            else if(type_ == Data.eGetConditionType.LimitMode)
            {
                select = GetLimitOpenState();
            }

            objSelect_.SetActive(select);
            objLock_.SetActive(!select);
        }

        string GetConditionMsg()
        {
            if (type_ == Data.eGetConditionType.AfterMarket)
            {
                return Constants.STR.Condition_AfterMarket;
            }
            else if (type_ == Data.eGetConditionType.BPShop)
            {
                return Constants.STR.Condition_BpShop;
            }
            else if (type_ == Data.eGetConditionType.Drawing)
            {
                return Constants.STR.Condition_Drawing;
            }
            else if (type_ == Data.eGetConditionType.Event)
            {
                return Constants.STR.Condition_OnlyEvent;
            }
            else if (type_ == Data.eGetConditionType.CampaignMode)
            {
                return string.Format(Constants.STR.Condition_Campaign, GetChapter(), GetStage());
            }
            else if (type_ == Data.eGetConditionType.LimitMode)
            {
                // The limit format gets the localized group name where the campaign format gets
                // the chapter number.
                return string.Format(Constants.STR.Condition_Limit, GetGroup(), GetStage());
            }

            // Types with no message, such as None, give empty label text.
            return string.Empty;
        }

        int GetChapter()
        {
            Data.RV3_CampaignModeTable campaign = Data.DataManager.GetRV3_CampaignModeTable(detailCondition_);

            // A missing table row gives 0 for both chapter and stage.
            if (campaign != null) return campaign.ChapterNum;

            return 0;
        }

        int GetStage()
        {
            Data.RV3_CampaignModeTable campaign = Data.DataManager.GetRV3_CampaignModeTable(detailCondition_);

            if (campaign != null) return campaign.StageNum;

            return 0;
        }

        string GetGroup()
        {
            Data.RV3_CampaignModeTable campaign = Data.DataManager.GetRV3_CampaignModeTable(detailCondition_);

            if (campaign != null)
            {
                Data.RV3_LimitGroupTable group = Data.DataManager.GetRV3_LimitGroupTable(campaign.GroupNum);

                return GameManager.GetString(group.GroupString);
            }

            return string.Empty;
        }

        bool GetLimitOpenState()
        {
            Data.RV3_CampaignModeTable campaign = Data.DataManager.GetRV3_CampaignModeTable(detailCondition_);

            // Without a campaign row the limit condition stays locked; otherwise the open rule
            // comes from Constants.GetLimitModeOpenState with the group and the same detail id.
            if (campaign == null) return false;

            int groupNum = campaign.GroupNum;

            Data.RV3_LimitGroupTable group = Data.DataManager.GetRV3_LimitGroupTable(groupNum);

            return Constants.GetLimitModeOpenState(group, detailCondition_);
        }

        #region OnClick_Item
        public void OnClick_Item()
        {
            // The lock marker's active flag is the gate, so whatever Set last showed decides
            // whether a click does anything.
            if (objLock_.activeSelf) return;

            if (type_ == Data.eGetConditionType.AfterMarket)
            {
                uPopupShop_BPAM.Value value = new uPopupShop_BPAM.Value(Data.eShopType.AfterMarket);
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_BPAM, value);
            }
            else if (type_ == Data.eGetConditionType.BPShop)
            {
                uPopupShop_BPAM.Value value = new uPopupShop_BPAM.Value(Data.eShopType.BPShop);
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_BPAM, value);
            }
            else if (type_ == Data.eGetConditionType.CampaignMode)
            {
                uPopupMode_Campaign.CampaignModeValue value = new uPopupMode_Campaign.CampaignModeValue(GetChapter(), GetStage());

                // If the campaign popup is already open, its OnOpen runs with the new chapter and
                // stage, and CloseSubUI is then called. The coroutine runs on this item, so it
                // stops if this item's object is disabled or destroyed.
                if (UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN) != null)
                {
                    uPopupMode_Campaign ui = (uPopupMode_Campaign)UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN);

                    StartCoroutine(ui.OnOpen(value));

                    UIManager.Instance.CloseSubUI();
                }
                else
                {
                    UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, value);
                }
            }
            else if (type_ == Data.eGetConditionType.Drawing)
            {
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS);
            }
            else if (type_ == Data.eGetConditionType.LimitMode)
            {
                Data.RV3_CampaignModeTable campaign = Data.DataManager.GetRV3_CampaignModeTable(detailCondition_);

                // A missing campaign or group row makes the click do nothing.
                if (campaign == null) return;

                int groupNum = campaign.GroupNum;

                Data.RV3_LimitGroupTable group = Data.DataManager.GetRV3_LimitGroupTable(groupNum);

                if (group == null) return;

                // The stage is passed minus one here, while the campaign popup gets it as stored.
                uLimit_Main.LimitValue value = new uLimit_Main.LimitValue(group, GetStage()-1, campaign);

                if (UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_LIMIT_MAIN) != null)
                {
                    uLimit_Main ui = (uLimit_Main)UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_LIMIT_MAIN);

                    StartCoroutine(ui.OnOpen(value));

                    UIManager.Instance.CloseSubUI();
                }
                else
                {
                    UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LIMIT_MAIN, value);
                }

            }
        }
        #endregion

        #region OnClick_LockItem
        public void OnClick_LockItem()
        {
            // Only campaign and limit conditions have a lock message; clicking other locked types
            // does nothing.
            if (type_ == Data.eGetConditionType.CampaignMode)
            {
                uMsgBox_Ok.Value value = new uMsgBox_Ok.Value
                    (
                        Constants.STR.ConditionItem_Lock_Campaign_Title,
                        Constants.STR.ConditionItem_Lock_Campaign_Msg,
                        null
                    );

                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, value);
            }
            else if (type_ == Data.eGetConditionType.LimitMode)
            {
                uMsgBox_Ok.Value value = new uMsgBox_Ok.Value
                    (
                        Constants.STR.ConditionItem_Lock_Limit_Title,
                        Constants.STR.ConditionItem_Lock_Limit_Msg,
                        null
                    );

                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, value);
            }


        }
        #endregion
    }
}
