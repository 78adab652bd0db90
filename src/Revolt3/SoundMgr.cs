using UnityEngine;
using System;
using System.Collections;

namespace Revolt3
{
    /// <summary>
    /// Game sound: the background music source (with fades), one-shot UI sounds, the car sound clips
    /// handed to the cars' own sources, and the listener that follows the given camera.
    /// </summary>
    public class SoundMgr : MonoBehaviour
    {
        public enum eUISound
        {
            UI_click = 0,
            End_Card,
            End_money,
        }

        /// <summary>
        /// The three drift clips of each ground follow their START entry: WheelEffects adds 0 to 2.
        /// </summary>
        public enum eCarSound
        {
            DRIFT_ROAD_START = 0,
            DRIFT_ROAD_2,
            DRIFT_ROAD_3,
            DRIFT_GRASS_START,
            DRIFT_GRASS_2,
            DRIFT_GRASS_3,
            GRIP_GRASS_SAND,
        }

        const string UISoundPath = "Sound/UI/";
        const string CarSoundPath = "Sound/Car/";
        const float FadeTime = 1.0f;

        static SoundMgr instance_ = null;
        public static SoundMgr Instance { get { return instance_; } }

        private AudioSource bgm_;
        private AudioSource ui_;
        private AudioListener listener_;
        private Transform listenerTarget_;
        private AudioClip[] uiClips_;
        private AudioClip[] carClips_;
        private Coroutine fade_;

        /// <summary>
        /// Makes the sound object once; it lives across scenes.
        /// </summary>
        public static void Init()
        {
            if (instance_ != null)
                return;

            GameObject _obj = new GameObject("SoundMgr");
            DontDestroyOnLoad(_obj);
            _obj.AddComponent<SoundMgr>();
        }

        void Awake()
        {
            instance_ = this;

            bgm_ = gameObject.AddComponent<AudioSource>();
            bgm_.loop = true;
            ui_ = gameObject.AddComponent<AudioSource>();
            listener_ = gameObject.AddComponent<AudioListener>();

            uiClips_ = LoadClips(typeof(eUISound), UISoundPath);
        }

        void OnDestroy()
        {
            if (instance_ == this)
                instance_ = null;
        }

        void LateUpdate()
        {
            // The listener follows the target rather than being parented to it, so it survives the
            // target's camera being destroyed.
            if (listenerTarget_ != null)
            {
                listener_.transform.position = listenerTarget_.position;
                listener_.transform.rotation = listenerTarget_.rotation;
            }
        }

        #region BGM

        /// <summary>
        /// Replaces the music clip; with _play it starts at once, else it waits for PlayBgm.
        /// </summary>
        public void SetBgm(AudioClip _clip, bool _play)
        {
            StopFade();
            bgm_.Stop();
            bgm_.clip = _clip;
            bgm_.volume = 1.0f;

            if (_play)
                PlayBgm();
        }

        /// <summary>
        /// Plays the set clip from full volume, or from silence up over FadeTime with FadeIn.
        /// </summary>
        public void PlayBgm(bool FadeIn = false)
        {
            if (bgm_.clip == null)
                return;

            StopFade();
            bgm_.volume = FadeIn ? 0.0f : 1.0f;
            bgm_.Play();

            if (FadeIn)
                fade_ = StartCoroutine(Fade(1.0f, false, false));
        }

        /// <summary>
        /// Stops (or pauses) the music, at once or after fading out over FadeTime. The clip stays set.
        /// </summary>
        public void StopBgm(bool FadeOut = false, bool Pause = false)
        {
            StopFade();

            if (FadeOut && bgm_.isPlaying)
            {
                fade_ = StartCoroutine(Fade(0.0f, true, Pause));
                return;
            }

            if (Pause)
                bgm_.Pause();
            else
                bgm_.Stop();
        }

        private void StopFade()
        {
            if (fade_ != null)
            {
                StopCoroutine(fade_);
                fade_ = null;
            }
        }

        /// <summary>
        /// Moves the volume to _target over FadeTime of real time (it also runs while the game is
        /// paused), then stops or pauses the source if asked.
        /// </summary>
        private IEnumerator Fade(float _target, bool _stop, bool _pause)
        {
            float _start = bgm_.volume;
            float _time = 0.0f;
            while (_time < FadeTime)
            {
                yield return null;
                _time += Time.unscaledDeltaTime;
                bgm_.volume = Mathf.Lerp(_start, _target, _time / FadeTime);
            }

            bgm_.volume = _target;
            if (_stop)
            {
                if (_pause)
                    bgm_.Pause();
                else
                    bgm_.Stop();
            }
            fade_ = null;
        }

        #endregion

        #region UI Sound

        public static void PlayUISound(eUISound _sound)
        {
            if (instance_ == null)
                return;

            instance_.PlayOnce(instance_.uiClips_[(int)_sound]);
        }

        public void OnClickSound()
        {
            PlayUISound(eUISound.UI_click);
        }

        /// <summary>
        /// Plays a clip once over whatever else the UI source is playing.
        /// </summary>
        public void PlayOnce(AudioClip _clip)
        {
            if (_clip == null)
                return;

            ui_.PlayOneShot(_clip);
        }

        #endregion

        #region Car Sound

        public void LoadBundleCarSound()
        {
            if (carClips_ == null)
                carClips_ = LoadClips(typeof(eCarSound), CarSoundPath);
        }

        public void LoadBundleItemSound()
        {
            // The scripts play no race-item sound by name, so there is no item clip to preload.
        }

        /// <summary>
        /// Puts the car sound on the car's own source and plays it; returns the clip so the caller
        /// can time the next one by its length.
        /// </summary>
        public AudioClip Play(AudioSource _source, eCarSound _sound)
        {
            LoadBundleCarSound();

            AudioClip _clip = carClips_[(int)_sound];
            _source.clip = _clip;
            _source.Play();
            return _clip;
        }

        #endregion

        /// <summary>
        /// Points the listener at the given camera (or any transform).
        /// </summary>
        public void MoveListener(Transform _target)
        {
            listenerTarget_ = _target;
            LateUpdate();
        }

        /// <summary>
        /// One clip per enum value, loaded by its name under the folder.
        /// </summary>
        private static AudioClip[] LoadClips(Type _enum, string _path)
        {
            string[] _names = Enum.GetNames(_enum);
            AudioClip[] _clips = new AudioClip[_names.Length];
            for (int i = 0; i < _names.Length; i++)
                _clips[i] = Resources.Load<AudioClip>(_path + _names[i]);
            return _clips;
        }
    }
}
