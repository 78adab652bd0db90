/*
 * Turns player input into one driving command per physics step for the CarController on the same
 * object. Start replaces tuning defaults with global weight table values. SetInputSetting
 * registers the button handlers, and OnDestroy removes them only if that registration happened.
 * FixedUpdate picks accel and brake, derives steering in -1..1 from the chosen control type, lets
 * auto race steer when the player is idle, decides drift and calls Move. Handlers set state, such
 * as the start booster flag, that the next FixedUpdate consumes.
 */
using UnityEngine;
using Revolt3.Library.Input;
using Revolt3.User;
using MyData.Data;


namespace Revolt3.Car 
{
    [RequireComponent(typeof(CarController))]
    public class UserControl : MonoBehaviour
    {
        // Reference to the car controller.
        private CarController carController;

        // The current value of the main two axes, normalised to values between -1 and 1
        private float accelValue;
        /// <summary>
        /// Steering sent to Move in the previous step. The button path eases from it and the drift
        /// check compares against it, and it is rewritten at the end of each FixedUpdate that gets
        /// past the replay check.
        /// </summary>
        private float steeringValue;
        /// <summary>
        /// 0 or 1, set each FixedUpdate from the brake button. Besides being readable by other
        /// components, it selects between the reverse and forward Move calls.
        /// </summary>
        public float brakeValue {get ; private set;} 

        // 자동 가속 플래그.
        private bool isAutoAccel;

        // 4K 기획 변경건. - 자동가속 설정시 처음 가속버튼을 눌러도 자동가속 표시가 사라지는 문제. 
        private bool IsFirstEventedAccBtn;

        // 입력 설정 플래그
        private bool isInputSetting;

        // 경주보조 시간
        private float AssistanceDelayTime;

        // 경주보조 딜레이 시간
        private float raceAssistanceDelayTime;
        
        // 드리프트 플래그.
        public bool isDrift;

        // 부스터 시작부분 사용 플래그
        private bool isStartBooster;

        // 조작 반응 속도.
        private float responseSpeed = 20f;

        // 조작 기본 떨림 방지 속도.
        private float returnToCenterSpeed = 5f;

        // 진행 방향 조절.
        private float maxCornerSteering = 0.5f;

        // 핸들 기울이기 최소 작동 각도.
        private float tiltMinAngle = 10f;

        // 핸들 기울이기 최대 범위 각도.
        private float tiltMaxAngle = 35f;

        // 휠 최대 범위 각도.
        private float WheelMaxAngle = 90f;

        // 슬라이드 최대 거리.
        private float SlideMaxDistance = 100f;
        

        private void Start()
        {
            // The table reads below overwrite the inline field defaults, so those defaults apply
            // only before Start has run.
            carController = GetComponent<CarController>();

            // 경주보조 계수
            maxCornerSteering = DataManager.GetRV3_GlobalWeightTable_REAL(Constants.GlobalWeight_REAL.RaceAssistanceAngleRate).Value;
            raceAssistanceDelayTime = DataManager.GetRV3_GlobalWeightTable_REAL(Constants.GlobalWeight_REAL.RaceAssistanceDelayTime).Value;

            // 조작 설정
            tiltMinAngle = DataManager.GetRV3_GlobalWeightTable_REAL(Constants.GlobalWeight_REAL.TiltMinAngle).Value;
            tiltMaxAngle = DataManager.GetRV3_GlobalWeightTable_REAL(Constants.GlobalWeight_REAL.TiltMaxAngle).Value;
            WheelMaxAngle = DataManager.GetRV3_GlobalWeightTable_REAL(Constants.GlobalWeight_REAL.WheelControlMaxAngleReal).Value;
            SlideMaxDistance = DataManager.GetRV3_GlobalWeightTable_REAL(Constants.GlobalWeight_REAL.SlidingControlMaxPixel).Value;
            // The slide range is given for a 1280-pixel-wide screen and is scaled to the actual
            // width. For example, a table value of 100 becomes 150 pixels on a 1920-wide screen.
            SlideMaxDistance = SlideMaxDistance * Screen.width / 1280.0f;
            returnToCenterSpeed = Constants.GlobalWeight_REAL.ReturnToCenterSpeed;
        }

        #region Input Handler
        public void SetInputSetting()
        {
            // Records that handlers are registered so OnDestroy removes them.
            isInputSetting = true;

            // 자동 가속 여부 설정.
            isAutoAccel = GameManager.Instance.OptionInfo.IsAutoAcc;

            // 자동가속 처리
            if(isAutoAccel == true)
            {
                // With auto accel on, the accel button counts as already pressed, so ResetControl
                // acts from its first call.
                IsFirstEventedAccBtn = true;

                if(UISystem.uStage.UI != null)
                    UISystem.uStage.UI.EnableTweenAlphaAccel(false);
            }

            //UI 처리
            if(UISystem.uStage.UI != null)
                UISystem.uStage.UI.AutoAccelHandling(isAutoAccel);

            // 카메라 이벤트 등록.
            CrossPlatformInputManager.SetClickEvent(Constants.Input.Camera, CameraManager.Instance.ChangeRaceCamera);

            // 키들 이벤트 등록.
            CrossPlatformInputManager.SetClickEvent(Constants.Input.Flip, FlipEvent);
            CrossPlatformInputManager.SetClickEvent(Constants.Input.Nitro, NitroItemEvent);
            CrossPlatformInputManager.SetClickEvent(Constants.Input.RaceItem, RaceItemEvent);
            CrossPlatformInputManager.SetClickEvent(Constants.Input.Accel, AccelEvent);
            CrossPlatformInputManager.SetClickEvent(Constants.Input.AutoRace, AutoRaceEvent);
            CrossPlatformInputManager.SetClickEvent(Constants.Input.StartBooster, StartBoosterEvent);
        }
        #endregion

        #region 입력 삭제 Handler
        void OnDestroy()
        {
            if (isInputSetting == true)
            {
                // 인게임 입력 삭제 설정.
                // 카메라 설정 Null 체크.
                if (CameraManager.Instance != null)
                {
                   // The camera handler is removed only while CameraManager still exists; the
                   // other handlers are removed unconditionally.
                   CrossPlatformInputManager.DeleteClickEvent(Constants.Input.Camera, null);
                }

                // 키들 이벤트 삭제.
                CrossPlatformInputManager.DeleteClickEvent(Constants.Input.Flip, null);
                CrossPlatformInputManager.DeleteClickEvent(Constants.Input.Nitro, null);
                CrossPlatformInputManager.DeleteClickEvent(Constants.Input.RaceItem, null);
                CrossPlatformInputManager.DeleteClickEvent(Constants.Input.Accel, null);
                CrossPlatformInputManager.DeleteClickEvent(Constants.Input.AutoRace, null);
                CrossPlatformInputManager.DeleteClickEvent(Constants.Input.StartBooster, null);
            }
        }
        #endregion

        public void ResetControl()
        {
            // Acts only once the accel button was pressed or auto accel set the flag. In hold mode
            // the UI is refreshed with the current flag; otherwise local auto accel is switched
            // off. FixedUpdate still forces full throttle while auto race or the auto accel option
            // is on.
            if(IsFirstEventedAccBtn == true)
            {
                // Hold-Acc: 손을 눌러있을 때만 가속.
                if(GameManager.Instance.OptionInfo.IsAccHold == true)
                {
                    if(UISystem.uStage.UI != null)
                    {
                        UISystem.uStage.UI.AutoAccelHandling(isAutoAccel);
                    }
                }
                else // Save-Acc: 가속 버튼을 한번 눌러 가속개시 재차 한번 더 누를 시 가속 멈춤. 
                {
                    isAutoAccel = false;

                    if(UISystem.uStage.UI != null)
                    {
                        UISystem.uStage.UI.AutoAccelHandling(isAutoAccel);
                    }                    
                }
            }
        }
        
        private void FixedUpdate()
        {            
            // Combine instant steering and self-straightening and accelerating and brake.
            
            // 리플레이시 처리 하지 않는다. - 조기 리턴.
            if ( ReplayMgr.Ins == null ||  ReplayMgr.Ins.IsReplayMode_ == true )
            {
                // During replay, or with no replay manager, nothing is sent to the car this step
                // and steeringValue keeps its old value.
                return;
            }

            // 오토 레이스 일 때
            // 만약 경로가 틀리다면 커브아이디 변경
            if (GameManager.Instance.IsAutoRace)
            {
                // In auto race the controller's curve is re-synced every step to the map's current
                // shortest path for the player.
                if (carController.CurveIndex.Equals(MapManager.Instance.PlayerShortPath) == false)
                {
                    carController.ChangeCurveID(MapManager.Instance.PlayerShortPath);
                }
            }

            // Whether the player steers this step. This flag chooses between auto race steering,
            // the drift rules and the easing speed.
            bool IsPressSteerButton = false;
            int OnBrake = 0;
            float Horizontal;
            float InputSteering;
            float AutoAccelValue;
            
            // Auto Accel.
            if(GameManager.Instance.IsAutoRace == true || isAutoAccel == true || GameManager.Instance.OptionInfo.IsAutoAcc == true)
            {           
                // Throttle here is only 0 or 1. Auto race, local auto accel or the option each
                // force it to 1.
                accelValue = 1.0f;
            }
            else 
            {
                accelValue = (CrossPlatformInputManager.GetButton(Constants.Input.Accel) == true) ? 1 : 0;
            }
            
            // OnBrake mirrors brakeValue as an int for the idle and drift checks.
            brakeValue = OnBrake = (CrossPlatformInputManager.GetButton(Constants.Input.Brake) == true) ? 1 : 0;
            
            // 드리프트 기본은 False.
            isDrift = false;
            
            // 핸들 기울기
            if (GameManager.Instance.OptionInfo.Control.Type == ControlInfo.TYPE.TiltA 
                || GameManager.Instance.OptionInfo.Control.Type == ControlInfo.TYPE.TiltB
                || GameManager.Instance.OptionInfo.Control.Type == ControlInfo.TYPE.TiltA_Flip)
            {
                // 기본값 0 설정.
                InputSteering = 0.0f;
                
                Vector3 dir = Input.acceleration;
                var zAngle = 0.0f;

                // A zero acceleration vector leaves steering at 0 and the player counted as not
                // steering.
                if (dir != Vector3.zero)
                {
                    // Device roll in degrees from the gravity vector, folded into -90..90, so 120
                    // becomes -60. Angles within ±tiltMinAngle are a dead zone. Beyond it, the
                    // angle maps linearly to 0..1 up to tiltMaxAngle and then clamps. With 10 and
                    // 35, 22.5° gives 0.5 and 50° gives 1.
                    zAngle = Mathf.Atan2(dir.x, -dir.y) * Mathf.Rad2Deg;

                    if (zAngle < -90.0f)
                    {
                        zAngle += 180.0f;
                    }
                    else if (zAngle > 90.0f)
                    {
                        zAngle -= 180.0f;
                    }

                    if (zAngle < -tiltMinAngle)
                    {
                        InputSteering = -Mathf.InverseLerp(tiltMinAngle, tiltMaxAngle, -zAngle);
                        
                        // 핸들이 기울어져 있으므로 입력 상태 설정.
                        if (InputSteering != 0.0f)
                        {
                            IsPressSteerButton = true;
                        }
                    }
                    else if (tiltMinAngle < zAngle)
                    {
                        InputSteering = Mathf.InverseLerp(tiltMinAngle, tiltMaxAngle, zAngle);
                        
                        // 핸들이 기울어져 있으므로 입력 상태 설정.
                        if (InputSteering != 0.0f)
                        {
                            IsPressSteerButton = true;
                        }
                    }
                }
            }

            // 핸들 조작
            else if (GameManager.Instance.OptionInfo.Control.Type == ControlInfo.TYPE.Wheel
                || GameManager.Instance.OptionInfo.Control.Type == ControlInfo.TYPE.Wheel_Flip)
            {
                // 기본값 0 설정.
                float zAngle = 0.0f;
                InputSteering = 0.0f;
                
                if (UISystem.uStage.UI != null)
                {
                    zAngle = UISystem.uStage.UI.HandlingWheelAngle;
                }

                // UI angles above 180 are shifted down by 360, so 350 becomes -10. The sign is
                // inverted and scaled so that WheelMaxAngle gives full lock. For example, -10 with
                // a 90° maximum gives about 0.11.
                if (zAngle > 180.0f)
                {
                    zAngle -= 360.0f;
                }

                if (zAngle < 0)
                {
                    InputSteering = Mathf.InverseLerp(0.0f, WheelMaxAngle, -zAngle);
                }
                else
                {
                    InputSteering = -Mathf.InverseLerp(0.0f, WheelMaxAngle, zAngle);
                }

                // UI 에서 판단하기 때문에 패드 입력이 되지 않음.
                if (UISystem.uStage.UI != null)
                {
                    // With the stage UI present, its pressed state decides, so a wheel left turned
                    // but released counts as not steering.
                    IsPressSteerButton = UISystem.uStage.UI.PressedHandlingWheel;
                }
                else if (InputSteering != 0.0f)
                {
                    IsPressSteerButton = true;
                }
            }

            // 슬라이드
            else if (GameManager.Instance.OptionInfo.Control.Type == ControlInfo.TYPE.Sliding)
            {
                // 기본값 0 설정.
                float SlideDistance = 0.0f;
                InputSteering = 0.0f;
                
                if (UISystem.uStage.UI != null)
                {
                    SlideDistance = UISystem.uStage.UI.HandlingSlideDistance;
                }
                
                // Slide distance maps to -1..1 relative to SlideMaxDistance. For example, 75
                // pixels with a 150-pixel range gives 0.5, and larger distances clamp to ±1.
                if (SlideDistance >= 0)
                {
                    InputSteering = Mathf.InverseLerp(0.0f, SlideMaxDistance, SlideDistance);
                }
                else
                {
                    InputSteering = -Mathf.InverseLerp(0.0f, SlideMaxDistance, -SlideDistance);
                }
              
                // UI 에서 판단하기 때문에 패드 입력이 되지 않음.
                if (UISystem.uStage.UI != null)
                {
                    IsPressSteerButton = UISystem.uStage.UI.PressedHandlingSlide;
                }
                else if (InputSteering != 0.0f)
                {
                    IsPressSteerButton = true;
                }
            }

            // 버튼 조작
            else
            {
                Horizontal = CrossPlatformInputManager.GetAxis(Constants.Input.Horizontal);
                IsPressSteerButton = CrossPlatformInputManager.GetButton(Constants.Input.Horizontal);

                // CrossPlatform에서 패드처럼 사용.
                if(IsPressSteerButton == true)
                {
                    // While the button is held, any partial axis value is snapped to full ±1, so
                    // pads steer the same as keys.
                    if (Horizontal < 0)
                    {
                        Horizontal = -1.0f;
                    }

                    if (Horizontal > 0)
                    {
                        Horizontal = 1.0f;
                    }
                }

                // Steering eases toward the target at responseSpeed while held and at
                // returnToCenterSpeed otherwise. In FixedUpdate, Time.deltaTime is the fixed step.
                // At 0.02 s and speed 20, a press moves 0.4 per step, reaching full lock in three
                // steps: 0.4, 0.8, 1.0.
                var TargetResponseSpeed = IsPressSteerButton ? responseSpeed : returnToCenterSpeed;
                InputSteering = Mathf.MoveTowards(steeringValue, Horizontal, TargetResponseSpeed * Time.deltaTime);
            }
            
            // 사용자가 조작하지 않을 시.
            if (IsPressSteerButton == false && OnBrake == 0)
            {
                // 자동주행 일 때.
                if ( GameManager.Instance.IsAutoRace == true )
                {
                    // 실시간 경로 정보를 가져오도록.
                    carController.AutoRace(out InputSteering, out AutoAccelValue, out isDrift);
                }
            }
            else 
            {
                // 경주보조 딜레이 설정
                AssistanceDelayTime = Time.time + raceAssistanceDelayTime;
            }

            bool enableStartBooster = false;

            // The start booster flag is cleared as it is read, so Move receives it in exactly one
            // step after StartBoosterEvent set it.
            if(isStartBooster)
            {
                isStartBooster = false;
                enableStartBooster = true;
            }


            // Negative throttle with no brake takes the reverse call, which passes the throttle as
            // the brake argument too.
            if (accelValue < 0.0f && brakeValue == 0.0f)
            {
                // 후진.
                carController.Move(InputSteering, accelValue, accelValue, 0.0f, isDrift, enableStartBooster);
            }
            else
            {
                // 전진.
                if (IsPressSteerButton == true && OnBrake == 1)
                {
                    // Steering while braking starts a drift only if the car is not moving
                    // backwards. The dot product of forward and velocity is the forward speed.
                    var Forward = Vector3.Dot(transform.forward, carController.rigidbody.velocity);
                    if (Forward >= 0)
                    {
                        isDrift = true;
                    }
                }
                else if (IsPressSteerButton == false)
                {
                    // 핸들이 일정 값을 넘어갈 때를 결정.
                    if (steeringValue < 0.0f)
                    {
                        // With no player steering, a drift set by auto race survives only while
                        // steering grows away from centre. Previous -0.6 to new -0.4 clears it,
                        // 0.5 to 0.3 clears it, and 0.5 to 0.7 keeps it.
                        if (steeringValue < InputSteering)
                        {
                            isDrift = false;
                        }
                    }
                    else if (steeringValue > InputSteering)
                    {
                        isDrift = false;
                    }
                }

                carController.Move(InputSteering, accelValue, brakeValue, 0.0f, isDrift, enableStartBooster);
            }

            // Kept for the next step's easing and drift comparison.
            steeringValue = InputSteering;
        }
        /// <summary>
        /// Eases currentValue toward the axis value times the pressed state, so a released button
        /// always targets 0. For Accel, auto race or auto accel force a target of 1 at the fast
        /// speed, while isPressed stays 0. For example, a held axis of 1 from 0 in a 0.02 s step
        /// gives 0.4.
        /// </summary>
        private float CalculateAxisValue(float currentValue, string input, out int isPressed)
        {
            // 기본 버튼 작동 상태 0 : 뗌.
            isPressed = 0;
            
            // 축 입력 상태 값 판단 저장.
            var inputAxis = 0.0f;
            
            // 버튼 반응.
            var buttonResponse = 0;

            // 자동 주행인지 판단.
            if (input == Constants.Input.Accel)
            {
                if (GameManager.Instance.IsAutoRace == true || isAutoAccel == true || GameManager.Instance.OptionInfo.IsAutoAcc == true)
                {
                    // 자동 가속 상태.
                    inputAxis = 1.0f;

                    // 버튼 누른 상태 확인.
                    buttonResponse = 1;
                }
                else
                {
                    // 버튼 누른 상태 확인.
                    buttonResponse = isPressed = (CrossPlatformInputManager.GetButton(input) == true) ? 1 : 0;

                    // 버튼 입력 저장 상태.
                    inputAxis = CrossPlatformInputManager.GetAxis(input);
                }
            }
            else
            {
                // 버튼 누른 상태 확인.
                buttonResponse = isPressed = (CrossPlatformInputManager.GetButton(input) == true) ? 1 : 0;

                // 버튼 입력 저장 상태.
                inputAxis = CrossPlatformInputManager.GetAxis(input);
            }

            // 현재 입력 상태 계산.
            var targetResponseSpeed = buttonResponse == 1 ? responseSpeed : returnToCenterSpeed;
            return Mathf.MoveTowards(currentValue, inputAxis * buttonResponse, targetResponseSpeed * Time.deltaTime);
        }
        #region Joystick Event Methods
        void FlipEvent()
        {
            // 리플레이 상영 중.
            if (carController.replaySet_.IsPlaying_ == true) return;
            
            carController.Flip();
        }

        void NitroItemEvent()
        {
            // 리플레이가 아닐 경우.
            if(ReplayMgr.Ins.IsReplayMode_ == false)
            {
                carController.NitroItemEvent();
            }
        }
        
        void RaceItemEvent()
        {
            // 리플레이가 아닐 경우.
            if(ReplayMgr.Ins.IsReplayMode_ == false)
            {
                carController.RaceItemEvent();
            }
        }
        
        void AccelEvent()
        {
            // 자동 가속일 경우.
            if(GameManager.Instance.OptionInfo.IsAutoAcc == true) return;

            
            if (IsFirstEventedAccBtn == false)
            {
                IsFirstEventedAccBtn = true;

                if (UISystem.uStage.UI != null)
                {
                    UISystem.uStage.UI.EnableTweenAlphaAccel(false);
                }
            }
        }

        void AutoRaceEvent()
        {
            if (UISystem.uStage.UI != null)
            {
                // Toggles auto race through the UI by passing the opposite of the current state;
                // without a stage UI nothing happens.
                UISystem.uStage.UI.AutoRaceBtn(!GameManager.Instance.IsAutoRace);
            }
        }
        
        void StartBoosterEvent()
        {
            // The UI decides whether a start boost is allowed now. The controller's answer is
            // stored for the next FixedUpdate, and the UI effect plays whether or not the
            // controller accepted it.
            if ( UISystem.uStage.UI == null || !UISystem.uStage.UI.EnableStartBooster() )
            {
                return;
            }
            
            isStartBooster = carController.SetStartBooster();
            
            UISystem.uStage.UI.SetStartBoosterEF();
        }
        #endregion
    }
}
