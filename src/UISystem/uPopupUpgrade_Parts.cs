/*
 * Shows the step-up popup for one part type of the selected car. Init reads the car's current step
 * for that type through SetPartInfo, previews the stats after stepping up, and shows either the
 * step-up button or a message; each material item gets Init as a callback so it can refresh the
 * popup. OnClick_StepUp sends the upgrade request, and StepUpComplete refreshes the related
 * upgrade views and runs CorStepUpAnimation on GameManager. That coroutine hides the UI, plays the
 * car animation for the type, then restores the UI with an effect.
 */
using MyData.Data;
using Revolt3;
using static Revolt3.Constants;
using UISystem.Upgrade;
using UnityEngine;

namespace UISystem
{
	public class uPopupUpgrade_Parts : SubUIBase
	{
		[SerializeField]
		private uPartsInfo partsInfo_;
		[SerializeField]
		private uMaterialItem[] item_;
        [SerializeField]
        private uUpgradeState stepupState_;
        [SerializeField]
        private GameObject objStepUpMsg_;
        [SerializeField]
        private GameObject objBtnStepUp_;
        [SerializeField]
        private uWidgetWithLabel wwlPrice_;
        [SerializeField]
        private GameObject objEF_Stepup_;

        public class Value : UIValueBase
        {
            public ePartsType type_;

            public Value(ePartsType _type)
            {
                type_ = _type;
            }
        }

        /// <summary>
        /// Part type chosen at open; every branch treats any type other than Body and Control as
        /// Tire.
        /// </summary>
        ePartsType myType_;
        /// <summary>
        /// Sum of the first three step-slot values, rebuilt on each Init and compared with
        /// maxStepCount_.
        /// </summary>
        int stepValue_;
        int maxStepCount_;
        /// <summary>
        /// Set by SetPartInfo on every Init; when true, maxStepCount_ and the price keep their old
        /// values and do not affect the button.
        /// </summary>
        bool maxLevel_;

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_POPUP_UPGRADE_PARTS;
        }

        public override System.Collections.IEnumerator OnOpen(UIValueBase _value)
        {
            myType_ = ((Value)_value).type_;
            Init();
            return base.OnOpen(_value);
        }

        void Init()
        {       
            // Must be reset here because SetPartInfo adds to it rather than assigning it.
            stepValue_ = 0;
            partsInfo_.Set(myType_);

            Revolt3.Car.CarTableData _carData = GameManager.Instance.UserData.SelectedCarTableData;
            int _opSerialID = _carData.OperationLV;
            // Copies are taken so the arrays handed to GetStat are separate from the car's own.
            int[] _opSerialIDs = (int[])_carData.operationStep.Clone();
            int _controlSerialID = _carData.ControlLV;
            int[] _controlSerialIDs = (int[])_carData.controlStep.Clone();
            int _tireSerialID = _carData.TireLV;
            int[] _tireSerialIDs = (int[])_carData.tireStep.Clone();

            if (myType_ == ePartsType.Body)
            {
                Debug.Log("OperationLV " + _carData.operationLevel);
                SetPartInfo(_carData.OperationStepData, _carData.operationStep);

                // Below max level the preview uses NextID with an all-zero slot array, i.e. the
                // stats right after stepping up with no parts fitted; the other two part types
                // keep their current data.
                if (maxLevel_ == false)
                {
                    _opSerialIDs = new int[4];
                    _opSerialID = _carData.OperationStepData.NextID;  
                }
            }
            else if (myType_ == ePartsType.Control)
            {
                Debug.Log("ControlLV " + _carData.controlLevel);
                SetPartInfo(_carData.ControlStepData, _carData.controlStep);

                if (maxLevel_ == false)
                {
                    _controlSerialIDs = new int[4];

                    _controlSerialID = _carData.ControlStepData.NextID;
                }
            }
            else
            {
                Debug.Log("TireLV " + _carData.tireLevel);
                SetPartInfo(_carData.TireStepData, _carData.tireStep);
   
                if (maxLevel_ == false)
                {
                    _tireSerialIDs = new int[4];
                    _tireSerialID = _carData.TireStepData.NextID;
                }
            }

            Revolt3.Car.UIState _nextState = _carData.GetStat(
                _opSerialID,
                _opSerialIDs,
                _controlSerialID,
                _controlSerialIDs,
                _tireSerialID,
                _tireSerialIDs,
                _carData.UpgradeLV
            );

            // 4단계까지 장착을 안했거나, 맥스라벨인 경우 버튼 처리
            if (stepValue_ < maxStepCount_ || maxLevel_ == true)
            {
                objBtnStepUp_.SetActive(false);
                objStepUpMsg_.SetActive(true);
                stepupState_.SetUpgradePartStat(_carData.MajorStatWithReinforce, _nextState, _carData.GetMaxStat());
            }
            else
            {
                // Reached only below max level with stepValue_ at least maxStepCount_, e.g. 3
                // filled slots against a count of 3; 2 against 3 takes the branch above.
                objBtnStepUp_.SetActive(true);
                objStepUpMsg_.SetActive(false);
                stepupState_.Set(_carData.MajorStatWithReinforce, _nextState, _carData.GetMaxStat());
            }
            for (int i = 0; i < item_.Length; ++i)
            {
                // Passing Init lets each material item rebuild this popup after its own change;
                // the ready flag mirrors the button state just decided.
                item_[i].Set(myType_, Init);
                item_[i].SetStepUpReady(objBtnStepUp_.activeSelf);
            }
        }

        /// <summary>
        /// A Step equal to PartsMaxLevel marks max level; otherwise the first three entries of
        /// _stepInfo are added to stepValue_, e.g. 1, 0, 1 adds 2, and the cost is written with a
        /// leading space and thousands separators, like " 12,000".
        /// </summary>
        void SetPartInfo(Revolt3.Car.BaseStep _stepData, int[] _stepInfo)
        {
            partsInfo_.SetStep(
                _stepData.Step,
                _stepData.NextStep
            );
            if(_stepData.Step == Revolt3.Constants.GlobalWeight_INT.PartsMaxLevel)
            {
                maxLevel_ = true;
            }
            else
            {
                maxLevel_ = false;
                for (int i = 0; i < 3; ++i)
                {
                    stepValue_ += _stepInfo[i];
                }
                maxStepCount_ = _stepData.MaxStepCount;
                wwlPrice_.text_ = _stepData.StepUpCost.ToString(" #,0");
            }
        }

        public void OnClick_StepUp()
        {
            int _serialID;

            if (myType_ == ePartsType.Body)
            {
                _serialID = GameManager.Instance.UserData.SelectedCarOperationLV;
            }
            else if (myType_ == ePartsType.Control)
            {
                _serialID = GameManager.Instance.UserData.SelectedCarControlLV;
            }
            else
            {
                _serialID = GameManager.Instance.UserData.SelectedCarTireLV;
            }

            // The slot argument is -1 here, while a single-part install sends a slot index.
            NetworkManager.Instance.CarUpgrade(
                GameManager.Instance.UserData.SelectedCarTableData.CarJointID,
                _serialID,
                -1,
                myType_,
                StepUpComplete
            );
        }

        void StepUpComplete()
        {
            if (myType_ == ePartsType.Body)
            {
                if (uUpgrade.OperationItem_ != null)
                {
                    uUpgrade.OperationItem_.Init();
                }
            }
            else if (myType_ == ePartsType.Control)
            {
                if (uUpgrade.ControlItem_ != null)
                {
                    uUpgrade.ControlItem_.Init();
                }
            }
            else
            {
                if (uUpgrade.TireItem_ != null)
                {
                    uUpgrade.TireItem_.Init();
                }
            }


            if (Revolt3.UI.UIMainCar.Ins != null)
            {
                Revolt3.UI.UIMainCar.Ins.UpdateCarTableData();
            }

            // Started on GameManager because the coroutine deactivates this popup's GameObject,
            // which would stop a coroutine running on this component.
            GameManager.Instance.StartCoroutine(CorStepUpAnimation());
        }

		private System.Collections.IEnumerator CorStepUpAnimation()
		{
			Revolt3.UI.UIMainCar.Ins.SetCarPos_UpgradeAni();
			Revolt3.UI.UIMainCar.Ins.SetCarCamView(true);

            // 구조 상 스크립트가 꺼진 상태로만 SetActive false 가 가능해 껏다 켜줌
            if (uUpgrade.UI_ != null)
            {
                gameObject.SetActive(false);
                uUpgrade.UI_.SetActive(false);
            }

            // Init runs while the popup is hidden so it shows the new step once it is turned back
            // on.
            Init();

			yield return new WaitForEndOfFrame();

			// Set by the animation callback; the loop below polls it once per frame with no time
			// limit.
			bool _aniDone = false;

			if (myType_ == ePartsType.Body)
			{
				Revolt3.UI.UIMainCar.Ins.PlayAni_Operation(delegate
				{
					_aniDone = true;
				});
			}
			else if (myType_ == ePartsType.Control)
			{
				Revolt3.UI.UIMainCar.Ins.PlayAni_Control(delegate
				{
					_aniDone = true;
				});
			}
			else
			{
				Revolt3.UI.UIMainCar.Ins.PlayAni_Tire(delegate
				{
					_aniDone = true;
				});
			}
			
            while (_aniDone == false)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();

            // Reactivation happens only when the popup was hidden above, i.e. when uUpgrade.UI_
            // exists.
            if (uUpgrade.UI_ != null)
            {
                gameObject.SetActive(true);
                uUpgrade.UI_.SetActive(true);
            }

            Revolt3.UI.UIMainCar.Ins.SetCarPos(eMainUI.MU_UPGRADE);
            Revolt3.UI.UIMainCar.Ins.SetCarCamView(false);

            yield return new WaitForEndOfFrame();

            MyTweenAlpha.TotalReset();
            objEF_Stepup_.SetActive(true);
            // The step-up effect stays visible for one second before EF_StepUpOff hides it.
            Invoke("EF_StepUpOff", 1f);
        }

        void EF_StepUpOff()
        {
            objEF_Stepup_.SetActive(false);
        }

        private void Update()
        {
            // While this popup is active, F6 resets all MyTweenAlpha tweens at any time.
            if (UnityEngine.Input.GetKeyDown(KeyCode.F6))
            {
                MyTweenAlpha.TotalReset();
            }
        }
    }
}
