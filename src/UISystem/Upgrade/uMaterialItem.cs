/*
 * One material slot of the selected car's body, control or tire upgrade step. Set stores the part
 * type and callback, then rebuilds the slot from the user's selected car: whether this position is
 * installed, the material item and its cost, and whether the slot is enabled or disabled. Clicking
 * opens the parts info popup with Reset as its result callback; Reset notifies the owner and,
 * after an upgrade, plays a scale tween followed by a timed effect through Invoke. SetStepUpReady
 * reads itemInstall_, so it only works correctly after Set.
 */
using CarCommand;
using MyData.Data;
using Revolt3;
using Revolt3.Car;
using static Revolt3.Constants;
using UnityEngine;

namespace UISystem.Upgrade
{
    public class uMaterialItem : MonoBehaviour
    {
        [SerializeField]
        private Btn_Active_NGUIEvent btn_;

        [SerializeField]
        private GameObject objUpdate_;

        [SerializeField]
        private GameObject objStepUpReady_;

        [SerializeField]
        private UISprite[] box_;

        [SerializeField]
        private UISprite iconMaterial_;

        [SerializeField]
        private uClassStar star_;

        [SerializeField]
        private uBoldLabel blabCount_;

        /// <summary>
        /// Set per slot in the scene; its enum value minus one indexes the step arrays, so the
        /// first position reads index 0.
        /// </summary>
        [SerializeField]
        private ePartsPostion position_;

        [SerializeField]
        private TweenScale tw_Scale_EF;

        [SerializeField]
        private GameObject objEF_PartUp_;

        [SerializeField]
        private Color enableColor_;

        [SerializeField]
        private Color notInstallColor_;

        private RV3_ItemTable itemTable_;

        private ePartsType type_;

        private DelegateDefault callback_;

        /// <summary>
        /// True when the step array holds 1 for this position; installed slots draw in white and
        /// never show the update marker.
        /// </summary>
        private bool itemInstall_;

        /// <summary>
        /// Fixed half scale reapplied after MakePixelPerfect so the material icon fits its box.
        /// </summary>
        private Vector3 materialScale_ = new Vector3(0.5f, 0.5f, 0.5f);

        public void Set(ePartsType _type, DelegateDefault _callback)
        {
            this.type_ = _type;
            this.callback_ = _callback;
            this.Init();
        }

        public void SetStepUpReady(bool _ready)
        {
            if (!this.itemInstall_)
            {
                // The ready marker can only show on an installed slot.
                _ready = false;
            }
            this.objStepUpReady_.SetActive(_ready);
        }

        private void Init()
        {
            this.itemInstall_ = false;
            // position_ must be at least 1 for this index to fall inside the step arrays.
            int stepIndex = (int)(this.position_ - 1);
            BaseStep baseStep;
            CarTableData selectedCarTableData = GameManager.Instance.UserData.SelectedCarTableData;
            // Any type other than Body or Control reads the tire data.
            if (this.type_ == ePartsType.Body)
            {
                baseStep = selectedCarTableData.OperationStepData;
                if (selectedCarTableData.operationStep[stepIndex] == 1)
                {
                    this.itemInstall_ = true;
                }
            }
            else if (this.type_ == ePartsType.Control)
            {
                baseStep = selectedCarTableData.ControlStepData;
                if (selectedCarTableData.controlStep[stepIndex] == 1)
                {
                    this.itemInstall_ = true;
                }
            }
            else
            {
                baseStep = selectedCarTableData.TireStepData;
                if (selectedCarTableData.tireStep[stepIndex] == 1)
                {
                    this.itemInstall_ = true;
                }
            }
            int materialCost = baseStep.GetMaterialCost(this.position_);
            int nowStep = baseStep.Step;
            this.itemTable_ = baseStep.GetMaterialType(this.position_);
            // The update marker is cleared first, and only ItemEnable can turn it back on.
            this.objUpdate_.SetActive(false);
            if (this.CheckDisable(nowStep))
            {
                this.ItemDisable();
            }
            else
            {
                this.ItemEnable(materialCost);
            }
        }

        private bool CheckDisable(int _nowStep)
        {
            // The slot is disabled when there is no material, at the max part level, or one level
            // earlier for the jump part: with a max of 10, jump parts stop at step 9 and the
            // others at 10.
            return this.itemTable_ == null || _nowStep >= GlobalWeight_INT.PartsMaxLevel || (this.position_ == ePartsPostion.JumpParts && _nowStep >= GlobalWeight_INT.PartsMaxLevel - 1);
        }

        private void ItemEnable(int _materialCost)
        {
            this.btn_.Enable();
            this.iconMaterial_.cachedGameObject.SetActive(true);
            this.blabCount_.gameObject.SetActive(true);
            this.iconMaterial_.spriteName = this.itemTable_.MaterialIcon;
            this.iconMaterial_.MakePixelPerfect();
            this.iconMaterial_.cachedTransform.localScale = this.materialScale_;
            this.star_.Set(this.itemTable_.MaterialGrade);
            if (this.itemInstall_)
            {
                this.iconMaterial_.color = Values.white_;
                this.star_.SetColor(Values.white_);
            }
            else
            {
                this.iconMaterial_.color = this.notInstallColor_;
                this.star_.SetColor(this.notInstallColor_);
                // An uninstalled slot shows the update marker when the inventory holds at least
                // the cost: with a cost of 3, a count of 3 shows it and 2 does not.
                if (GameManager.Instance.UserData.GetInvenCount(this.itemTable_.ID) >= _materialCost)
                {
                    this.objUpdate_.SetActive(true);
                }
            }
            // The count label reads x followed by the cost, for example x3.
            this.blabCount_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Small, Values.MakeString(new string[]
            {
                "x",
                _materialCost.ToString()
            }), 0f);
            this.blabCount_.SetAlignCenter();
            this.SetBoxColor(this.enableColor_);
        }

        private void ItemDisable()
        {
            this.star_.Set(0);
            this.iconMaterial_.cachedGameObject.SetActive(false);
            this.blabCount_.gameObject.SetActive(false);
            this.btn_.Disable();
            this.SetBoxColor(this.notInstallColor_);
        }

        private void SetBoxColor(Color _color)
        {
            for (int i = 0; i < this.box_.Length; i++)
            {
                this.box_[i].color = _color;
            }
        }

        private void Reset(bool _IsUpgrade)
        {
            // The owner callback runs on every popup result; the effects play only for an upgrade.
            this.callback_();
            if (_IsUpgrade)
            {
                this.tw_Scale_EF.ResetToBeginning();
                this.tw_Scale_EF.PlayForward();
                // The effect starts halfway through the scale tween, called by name through
                // Invoke, and EF_StepUpOff hides it one second later.
                base.Invoke("Play_EFStepUp", this.tw_Scale_EF.duration * 0.5f);
            }
        }

        public void Play_EFStepUp()
        {
            this.objEF_PartUp_.SetActive(true);
            base.Invoke("EF_StepUpOff", 1f);
        }

        private void EF_StepUpOff()
        {
            this.objEF_PartUp_.SetActive(false);
        }

        public void OnClick_Item()
        {
            // The popup gets Reset as its bool result callback, along with this slot's type,
            // position and material.
            uPopupUpgrade_Parts_Info.Value value = new uPopupUpgrade_Parts_Info.Value(this.type_, this.position_, this.itemTable_, new DelegateBool(this.Reset));
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_UPGRADE_PARTS_INFO, value);
        }
    }
}
