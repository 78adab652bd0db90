/*
 * Shows one part that can be installed into a step slot of the selected car: its material list and
 * info, a preview of the car's stats with that part fitted, and either an install button or a
 * message. OnOpen subscribes Init to inventory material changes so the counts stay current, and
 * OnClose removes it. OnClick_Install sends the upgrade request for the slot, and on success the
 * popup closes through CloseSubUI with the caller's callback.
 */
using MyData.Data;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.Defines;
using UISystem.Inventory;
using UISystem.Upgrade;
using UnityEngine;

namespace UISystem
{
	public class uPopupUpgrade_Parts_Info : SubUIBase
	{
		[SerializeField]
		private uFindMaterialList materialList_;
		[SerializeField]
		private uMaterialInfo materialInfo_;
        [SerializeField]
        private uUpgradeState upgradeState_;
        [SerializeField]
        private GameObject objSpecialBox_;
        [SerializeField]
        private GameObject objBtnInstall_;
        [SerializeField]
        private UILabel labInstallMsg_;
        [SerializeField]
        private uWidgetWithLabel wwlPrice_;

		Value myValue_;

        /// <summary>
        /// Open argument: part type, slot position, the part's item row and a callback handed to
        /// CloseSubUI after a successful install.
        /// </summary>
        public class Value : UIValueBase
        {
            public ePartsType type_;
            public ePartsPostion position_;
            public RV3_ItemTable itemTable_;
            public DelegateBool callback_;

            public Value(ePartsType _type, ePartsPostion _position, RV3_ItemTable _table, DelegateBool _callback)
            {
                type_ = _type;
                position_ = _position;
                itemTable_ = _table;
                callback_ = _callback;
            }
        }

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_POPUP_UPGRADE_PARTS_INFO;
        }

        public override System.Collections.IEnumerator OnOpen(UIValueBase _value)
        {
            // Without the matching removal in OnClose, the closed popup would keep running Init on
            // every inventory change.
            GameManager.Instance.UserData.OnChangeInventoryMaterials += Init;

            myValue_ = (Value)_value;
            Init();

            return base.OnOpen(_value);
        }

        public override System.Collections.IEnumerator OnClose()
        {
            GameManager.Instance.UserData.OnChangeInventoryMaterials -= Init;

            return base.OnClose();
        }

        public override bool IsHideParentUI()
        {
            return true;
        }

        void Init()
        {
            int _materialCost;
            if (myValue_.type_ == ePartsType.Body)
            {
                // Material cost comes from the current step data of the part type at this
                // position; any type other than Body and Control is treated as Tire.
                _materialCost = GameManager.Instance.UserData.SelectedCarTableData.OperationStepData.GetMaterialCost(myValue_.position_);
            }
            else if (myValue_.type_ == ePartsType.Control)
            {
                _materialCost = GameManager.Instance.UserData.SelectedCarTableData.ControlStepData.GetMaterialCost(myValue_.position_);
            }
            else
            {
                _materialCost = GameManager.Instance.UserData.SelectedCarTableData.TireStepData.GetMaterialCost(myValue_.position_);
            }

            // 스페셜 부품일 경우 스페셜 뱃지 띄우기
            if (myValue_.position_ == ePartsPostion.JumpParts)
            {
                objSpecialBox_.SetActive(true);
                labInstallMsg_.text = STR.StepUpParts_Special;
            }
            else
            {
                objSpecialBox_.SetActive(false);
                labInstallMsg_.text = STR.StepUpParts_Normal;
            }

            materialList_.Set(myValue_.itemTable_);
            materialInfo_.Set(myValue_.itemTable_, _materialCost);

            // SetBtnInstall may hide labInstallMsg_, so the text set above only shows when the
            // install is not possible.
            SetBtnInstall();
            SetUpgradeState();
        }

        void SetUpgradeState()
        {
            Revolt3.Car.CarTableData _carData = GameManager.Instance.UserData.SelectedCarTableData;
            // Clones let one slot be marked fitted for the preview without changing the car's
            // stored step arrays.
            int[] _stepInfos_Operation = (int[])_carData.operationStep.Clone();
            int[] _stepInfos_Control = (int[])_carData.controlStep.Clone();
            int[] _stepInfos_Tire = (int[])_carData.tireStep.Clone();

            // 장착하려는 부품 정보로 스테이트 생성
            if (myValue_.type_ == ePartsType.Body)
            {
                // Positions map to array slots offset by one, so a position whose value is 1
                // becomes index 0.
                int _index = (int)myValue_.position_ - 1;
                _stepInfos_Operation[_index] = 1;
            }
            else if (myValue_.type_ == ePartsType.Control)
            {
                int _index = (int)myValue_.position_ - 1;
                _stepInfos_Control[_index] = 1;
            }
            else
            {
                int _index = (int)myValue_.position_ - 1;
                _stepInfos_Tire[_index] = 1;
            }

            // Levels stay as they are and only the single slot changes, so the preview shows the
            // effect of this part alone.
            Revolt3.Car.UIState _newState = _carData.GetStat(
                _carData.OperationLV,
                _stepInfos_Operation,
                _carData.ControlLV,
                _stepInfos_Control,
                _carData.TireLV,
                _stepInfos_Tire,
                _carData.UpgradeLV
            );

            upgradeState_.Set(GameManager.Instance.UserData.SelectedCarTableData.MajorStatWithReinforce, _newState, _carData.GetMaxStat());
        }

        /// <summary>
        /// An already filled slot hides both the button and the message; an empty slot shows the
        /// button when materials suffice and the message otherwise.
        /// </summary>
        void SetBtnInstall()
        {          
            int _index = (int)myValue_.position_ - 1;
            Revolt3.Car.CarTableData _carData = GameManager.Instance.UserData.SelectedCarTableData;
            bool _isEquipped = false;
            bool _validCost = false;

            if (myValue_.type_ == ePartsType.Body)
            {
                if(_carData.operationStep[_index] != 0)
                {
                    _isEquipped = true;
                }
                else
                { 
                    _validCost = SetInstallInfo(GameManager.Instance.UserData.SelectedCarTableData.OperationStepData);
                }
            }
            else if (myValue_.type_ == ePartsType.Control)
            {
                if (_carData.controlStep[_index] != 0)
                {
                    _isEquipped = true;
                }
                else
                {
                    _validCost = SetInstallInfo(GameManager.Instance.UserData.SelectedCarTableData.ControlStepData);
                }
            }
            else
            {
                if (_carData.tireStep[_index] != 0)
                {
                    _isEquipped = true;
                }
                else
                {
                    _validCost = SetInstallInfo(GameManager.Instance.UserData.SelectedCarTableData.TireStepData);
                }
            }
            if(_isEquipped == true)
            {
                objBtnInstall_.SetActive(false);
                labInstallMsg_.cachedGameObject.SetActive(false);
            }
            else { 
                objBtnInstall_.SetActive(_validCost);
                labInstallMsg_.cachedGameObject.SetActive(!_validCost);
            }
        }

        bool SetInstallInfo(Revolt3.Car.BaseStep _stepData)
        {
            // Writes the coin cost to the price label, e.g. 12500 as "12,500", but only the
            // material count decides the result: 3 owned against a cost of 5 gives false.
            int _coinCost = _stepData.GetCoinCost(myValue_.position_);
            wwlPrice_.text_ = _coinCost.ToString("#,0");
            int _matCost = _stepData.GetMaterialCost(myValue_.position_);
            int _invenCount = GameManager.Instance.UserData.GetInvenCount(myValue_.itemTable_.ID);

            // 재료 부족한 경우
            return (_invenCount >= _matCost);
        }

        public void OnClick_Install()
        {
            int _serialID;

            if (myValue_.type_ == ePartsType.Body)
            {
                _serialID = GameManager.Instance.UserData.SelectedCarOperationLV;
            }
            else if (myValue_.type_ == ePartsType.Control)
            {
                _serialID = GameManager.Instance.UserData.SelectedCarControlLV;
            }
            else
            {
                _serialID = GameManager.Instance.UserData.SelectedCarTireLV;
            }

            // The slot index sent is the position minus one, the same mapping used for the step
            // arrays.
            NetworkManager.Instance.CarUpgrade(
                GameManager.Instance.UserData.SelectedCarTableData.CarJointID,
                _serialID,
                (int)myValue_.position_ - 1,
                myValue_.type_,
                UpgradeSuccess
            );
        }

        void UpgradeSuccess()
        {
            // Closing hands the opener's callback_ to CloseSubUI.
            UIManager.Instance.CloseSubUI(myValue_.callback_, true, 1);
        }
    }
}
