/*
 * Drives per-wheel surface feedback: a skid sound replayed clip by clip, a dust or spark effect
 * object, and skid marks drawn through SkidMarkMgr. SetSetting must run first, since later methods
 * use the controller, slot and body type it stores. SetGroundMaterial picks the front or rear
 * effect for the surface and restarts an active skid mark when the surface type changes. Update
 * starts the next sound when a clip runs out and toggles the effect by wheel rpm. Skid marks are
 * tracked per State in skidSlot_.
 */
using UnityEngine;
using System.Collections.Generic;

using Revolt3.Track;
using Revolt3.Effect;
using MyData.Data;


namespace Revolt3.Car
{
    [RequireComponent(typeof(AudioSource))]
    public class WheelEffects : MonoBehaviour
    {
        /// <summary>
        /// Values double as indexes into skidSlot_; Max is the array length, not a state.
        /// </summary>
        public enum State
        {
            Skidding = 0,
            SlidingByButter = 1,
            Max = 2,
        }

        public State CurrentState { get; set; }

        public eGroundEffectType CurrentGroundEffectType { get; set; }

        // 내부 동작을 변경하기 위한 전역 변수.
        Transform m_Tr;
        AudioSource m_AudioSource;

        float soundLoopTime;

        WheelCollider m_WheelCollider;
        /// <summary>
        /// Offset 0..2 added to the first drift sound ID, advanced each time a drift clip finishes.
        /// </summary>
        int currentIndex;
        GameObject GroundEffect_;
        /// <summary>
        /// Instantiated effects cached by name, so returning to a surface reactivates its object
        /// instead of creating another.
        /// </summary>
        Dictionary<string, GameObject> GroundEffectList_ = new Dictionary<string, GameObject>();

        Vector3 GroundEffectPos_;
        Vector3 skidLocalPos_;


        /// <summary>
        /// One skid mark slot per State, -1 while no mark is active.
        /// </summary>
        int[] skidSlot_ = new int[] { -1, -1 };
        /// <summary>
        /// Earliest time Update may next recheck the ground effect.
        /// </summary>
        float updateTime_;
        eBodyType BodyType_;
        bool IsDrift;

        int slot_;

        public bool IsPlayingAudio { get; private set; }

        GroundMaterial groundMaterial_;

        #region Unity Methods
        void Awake()
        {
            m_Tr = transform;
            m_WheelCollider = GetComponent<WheelCollider>();
            m_AudioSource = GetComponent<AudioSource>();
        }


        void Start()
        {
            // 레이스 모드가 없으면 비활성화.
            if (GameManager.Instance.CurrentRaceMode == ePlayType.None)
            {
                enabled = false;
                return;
            }
        }
        #endregion

        CarController m_CarController;
        public void SetSetting(CarController _Controller, int _slot)
        {
            m_CarController = _Controller;
            slot_ = _slot;

            // 오디오소스 EngineManager에서 생성후 AddComponent해서 연결 해줌.
            m_AudioSource.loop = false;

            m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
            m_AudioSource.maxDistance = 110.0f;

            // 스키드마크 위치 조절.
            skidLocalPos_ = -Vector3.up * m_WheelCollider.radius;
            IsPlayingAudio = false;

            BodyType_ = _Controller.BodyType;

            GroundEffectPos_ = -Vector3.up * m_WheelCollider.radius;
        }

        public void SetGroundMaterial(GroundMaterial _groundMaterial)
        {
            groundMaterial_ = _groundMaterial;

            if (groundMaterial_ != null)
            {
                // Slots 0 and 1 take the front wheel effect; every other slot takes the rear one.
                if (slot_ == 0 || slot_ == 1)
                {
                    SetGroundEffect(groundMaterial_.GetFrontWheelEffectName(BodyType_), groundMaterial_.GetFrontWheelEffect(BodyType_));
                }
                else
                {
                    SetGroundEffect(groundMaterial_.GetRearWheelEffectName(BodyType_), groundMaterial_.GetRearWheelEffect(BodyType_));
                }
            }
            else
            {
                // A null material clears the ground effect.
                SetGroundEffect(string.Empty, null);
            }

            // An active skid mark is ended and restarted when the surface type changed while
            // skidding, with no material counting as asphalt. For example, moving from asphalt to
            // grass ends the asphalt mark and starts a grass one.
            if (skidSlot_[(int)CurrentState] > -1)
            {
                if (groundMaterial_ == null)
                {
                    if (CurrentGroundEffectType != eGroundEffectType.ASPHALT && CurrentState == State.Skidding)
                    {
                        // 표식을 끝낸다
                        SkidMarkMgr.Instance.Disable(skidSlot_[(int)CurrentState], m_CarController.CurRate);
                        skidSlot_[(int)CurrentState] = -1;

                        // Re starting skid mark
                        StartSkidTrail();
                    }
                }
                else
                {
                    if (CurrentGroundEffectType != groundMaterial_.GroundEffectType && CurrentState == State.Skidding)
                    {
                        // 표식을 끝낸다
                        SkidMarkMgr.Instance.Disable(skidSlot_[(int)CurrentState], m_CarController.CurRate);
                        skidSlot_[(int)CurrentState] = -1;

                        // Re starting skid mark
                        StartSkidTrail();
                    }
                }
            }
        }

        public void SetGroundEffect(string _Name, GameObject _Prefab)
        {
            // An empty name or null prefab deactivates the current effect and leaves none
            // selected.
            if (_Name.Length == 0 || _Prefab == null)
            {
                if (GroundEffect_ != null)
                {
                    GroundEffect_.SetActive(false);
                }

                GroundEffect_ = null;
                return;
            }

            GameObject PrevGroundEffect = GroundEffect_;

            // 기존에 리스트에 추가되어 있지 않으면 추가.
            if (!GroundEffectList_.TryGetValue(_Name, out GroundEffect_) && _Prefab != null)
            {	
                // On a cache miss, a new instance is parented to the wheel at the contact offset
                // with world rotation reset, then stored under its name.
                GroundEffect_ = Object.Instantiate(_Prefab);
                GroundEffect_.transform.parent = m_Tr;
                GroundEffect_.transform.rotation = Quaternion.identity;

                GroundEffect_.transform.localPosition = GroundEffectPos_;

                GroundEffectList_.Add(_Name, GroundEffect_);
            }

            // The effect of the surface left behind stops; Update only toggles the current one.
            if (PrevGroundEffect != null && PrevGroundEffect != GroundEffect_)
            {
                PrevGroundEffect.SetActive(false);
            }
        }


        void Update()
        {
            if (m_WheelCollider == null)
            {
                return;
            }


            // process sound
            if (IsPlayingAudio && soundLoopTime < Time.time)
            {
                if (IsDrift)
                {
                    // Drift clips cycle through three variants: 0, 1, 2, 0 and so on.
                    currentIndex++;
                    if (currentIndex > 2)
                    {
                        currentIndex = 0;
                    }
                }

                // Replaying here builds a continuous sound from single clips; StopAudio ends it by
                // clearing IsPlayingAudio.
                PlayAudio(IsDrift);
            }

            // 0.05 간격으로 갱신.
            if (updateTime_ > Time.time)
            {
                return;
            }

            // The effect check runs at most once every 0.05 s.
            updateTime_ = Time.time + 0.05f;

            // 연기, 불꽃
            if (GroundEffect_ != null)
            {
                // The effect is shown only while the wheel turns faster than 1 rpm.
                if (m_WheelCollider.rpm > 1.0f)
                {
                    if (!GroundEffect_.activeSelf)
                    {
                        GroundEffect_.SetActive(true);
                    }
                }
                else
                {
                    if (GroundEffect_.activeSelf)
                    {
                        GroundEffect_.SetActive(false);
                    }
                }
            }
        }


        public void PlayAudio(bool _IsDrift)
        {
            // Asphalt picks road clips, and any other surface or a null material picks grass
            // clips. soundLoopTime marks the end of the chosen clip so Update starts the next one.
            // IsPlayingAudio becomes true even without an audio source.
            IsDrift = _IsDrift;

            if (m_AudioSource != null)
            {
                if (IsDrift)
                {
                    if (groundMaterial_ != null && groundMaterial_.GroundEffectType == eGroundEffectType.ASPHALT)
                    {
                        int SoundType = (int)SoundMgr.eCarSound.DRIFT_ROAD_START + currentIndex;
                        AudioClip clip = SoundMgr.Instance.Play(m_AudioSource, (SoundMgr.eCarSound)SoundType);
                        soundLoopTime = Time.time + clip.length;
                    }
                    else
                    {
                        int SoundType = (int)SoundMgr.eCarSound.DRIFT_GRASS_START + currentIndex;
                        AudioClip clip = SoundMgr.Instance.Play(m_AudioSource, (SoundMgr.eCarSound)SoundType);
                        soundLoopTime = Time.time + clip.length;
                    }
                }
                else
                {
                    if (groundMaterial_ != null && groundMaterial_.GroundEffectType == eGroundEffectType.ASPHALT)
                    {
                        AudioClip clip = SoundMgr.Instance.Play(m_AudioSource, SoundMgr.eCarSound.DRIFT_ROAD_START);
                        soundLoopTime = Time.time + clip.length;
                    }
                    else
                    {
                        AudioClip clip = SoundMgr.Instance.Play(m_AudioSource, SoundMgr.eCarSound.GRIP_GRASS_SAND);
                        soundLoopTime = Time.time + clip.length;
                    }
                }


                m_AudioSource.Play();
            }

            IsPlayingAudio = true;
        }


        public void StopAudio()
        {
            if (m_AudioSource != null)
            {
                m_AudioSource.Stop();
            }

            // Clearing both values keeps Update from restarting a clip.
            soundLoopTime = 0.0f;

            IsPlayingAudio = false;
        }


        /// <summary>
        /// 스키드 마크 시작.
        /// </summary>
        public void StartSkidTrail()
        {
            // A mark already active for the same state, and while skidding on the same surface
            // type, is kept. Marks are drawn only for the player the camera views. The surface
            // type used is recorded for the change check in SetGroundMaterial.
            if (CurrentState == State.SlidingByButter)
            {
                if (skidSlot_[(int)CurrentState] > -1)
                {
                    return;
                }
            }
            else
            {
                // 이전에 비슷한 타입의 표시중이라면 반환.
                if (skidSlot_[(int)CurrentState] > -1)
                {
                    if (groundMaterial_ == null)
                    {
                        if (CurrentGroundEffectType == eGroundEffectType.ASPHALT)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (CurrentGroundEffectType == groundMaterial_.GroundEffectType)
                        {
                            return;
                        }
                    }
                }
            }
        
            // 로컬 플레이어가 아닐 경우 반환.
            if (CarManager.Instance.IsViewAtLocalPlayer(m_CarController.CurRate) == false)
            {
                return;
            }

            if (groundMaterial_ == null)
            {
                CurrentGroundEffectType = eGroundEffectType.ASPHALT;
                skidSlot_[(int)CurrentState] = SkidMarkMgr.Instance.Visible(BodyType_, eGroundEffectType.ASPHALT, CurrentState, m_Tr, skidLocalPos_);
            }
            else
            {
                CurrentGroundEffectType = groundMaterial_.GroundEffectType;
                skidSlot_[(int)CurrentState] = SkidMarkMgr.Instance.Visible(BodyType_, groundMaterial_.GroundEffectType, CurrentState, m_Tr, skidLocalPos_);
            }
        }

        /// <summary>
        /// 스키드 마크 끝.
        /// </summary>
        public void EndSkidTrail()
        {
            // Ends the marks of every state, passing the controller's CurRate to Disable.
            for (int e = 0; e < (int)State.Max; ++e)
            {
                if (skidSlot_[e] > -1)
                {
                    SkidMarkMgr.Instance.Disable(skidSlot_[e], m_CarController.CurRate);
                    skidSlot_[e] = -1;
                }
            }
        }


        public void StartSlidingByButter()
        {
            // Repeated calls while already sliding do nothing; otherwise all skid marks end and a
            // butter-slide mark starts.
            if (CurrentState == State.SlidingByButter)
            {
                return;
            }

            CurrentState = State.SlidingByButter;

            EndSkidTrail();
            StartSkidTrail();
        }

        public void EndSlidingByButter()
        {
            // Returns to skidding and ends all marks; a new skid mark appears only on the next
            // StartSkidTrail.
            CurrentState = State.Skidding;

            EndSkidTrail();
        }
    }
}
