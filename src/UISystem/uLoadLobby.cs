/*
 * Runs the loading screen between startup or the tutorial and the lobby. On open it reads the
 * tutorial flag from the passed value, starts the bar and tooltip, and runs Init_Coroutine. After
 * a tutorial, that coroutine marks the tutorial cleared and tears down the camera, players, skid
 * marks, cars, map and asset bundles over several frames. ConnectService then either loads lobby
 * objects right away when offline, or logs in through the native service and, after stepDelay_,
 * opens the agreement or SNS-login popup. LoadObjects hands the bar to LobbyManager and, once it
 * finishes, keeps retrying the lobby open until it succeeds.
 */
using System.Collections;
using UnityEngine;
using Revolt3;
using Revolt3.Effect;
namespace UISystem
{
    public class uLoadLobby : MainUIBase
    {
        /// <summary>
        /// Set in Awake and cleared in OnClose, so it is null once this screen has closed.
        /// </summary>
        public static uLoadLobby Instance;

        /// <summary>
        /// Delay in seconds used by every Invoke step in this class.
        /// </summary>
        private float stepDelay_ = 0.1f;

        [SerializeField]
        uToolTip tooltip_;

        [SerializeField]
        uLoadingBar loading_;

        [SerializeField]
        private UIInput userID_;

        [SerializeField]
        private AudioClip bgm_;

        /// <summary>
        /// Only a passed value changes this flag. A null value leaves it as it was.
        /// </summary>
        private bool m_IsTutorial = false;

        void Awake()
        {
            Instance = this;
        }

        public override eMainUI GetUIType()
        {
            return eMainUI.MU_LOADLOBBY;
        }

        void Start()
        {
        }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            if( _value != null)
            {
                // Only a non-null value updates the tutorial flag.
                m_IsTutorial = (_value as UILoadLobbyValue).isTutorial_;
            }

            loading_.Init(eLoadingBarType.LOAD);

            tooltip_.PlayToolTip();

            StartCoroutine(Init_Coroutine());
            yield return null;
        }

        IEnumerator Init_Coroutine()
        {
            SoundMgr.Instance.SetBgm(bgm_, false);
            bgm_ = null;
            SoundMgr.Instance.PlayBgm(true);

            if(m_IsTutorial == true)
            {
				// Writes the flag that uDownload.MoveUI checks, so the next launch goes to the
				// lobby instead of the tutorial race.
				PlayerPrefs.SetInt("tutorial_clear",1);

                GameManager.Instance.CurrentRaceMode = MyData.Data.ePlayType.None;

                // The teardown is split across end-of-frame waits, with the camera, players and
                // cars released before the map and bundles are unloaded.
                yield return new WaitForEndOfFrame();

                CameraManager.Instance.ChangeCamera(eCameraType.CT_NONE);
                PlayerManager.Instance.Clear();
                SkidMarkMgr.Instance.Release();
                CarManager.Instance.ReleaseCar();

                yield return new WaitForEndOfFrame();

                MapManager.Instance.RemoveAll();

                yield return new WaitForEndOfFrame();

                BundleMgr.UnloadAssetBundleAll();

                yield return new WaitForSeconds(0.1f);
            }

            // Shows 10% and holds for one second before the connection step.
            loading_.SetPercent(0.1f);
            yield return new WaitForSeconds(1.0f);

            ConnectService();
        }

        public override IEnumerator OnClose()
        {
            Instance = null;
            return base.OnClose();
        }

        private void ConnectService()
        {
            // 서버에 연결되지 않았거나, 인터넷 연결이 안되어 있으면 게임접속을 막아 버린다.
            // 만일 네트웍은 실패 했으나 진입이 가능한 상태일때 서버에 접속을 하지 못하도록 막아 버린다. 
            if (NetworkManager.Instance == null || NetworkManager.Instance.connectServer_ == false)
            {
                loading_.SetPercent(0.2f);
                LoadObjects();
            }
            else
            {
                // The login result is only logged. The IAB setup and the delayed ConnectServer run
                // whether or not login succeeded.
                NativeServiceMgr.Instance.Login(delegate (bool _ret) 
                { 
                    loading_.SetPercent(0.2f);
                    
                    Debug.Log("Login : " + _ret);
                    IABMgr.Instance.Init();

                    // Invoke looks the method up by name, so renaming ConnectServer would silently
                    // break this step.
                    Invoke("ConnectServer", stepDelay_); 
                    

                    return;
                });
            }
        }

        private void ConnectServer()
        {
            Debug.Log("connect server : " + NetworkManager.Instance.connectServer_ + " First? : " + PlayerPrefs.GetInt("FirstLogin", 0) + ", Nation : " + GameManager.Instance.myNation);

            // 약관 동의 처리에 대한 내용
            if (PlayerPrefs.GetInt("FirstLogin", 0) == 0
                && GameManager.Instance.myNation == MyData.Data.eNationType.KOR)
            {
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_AGREEMENT, new UISystem.Login.uPopupAgreement.Value(false));
            }
            else
            {
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LOGIN_SNS, null);
            }
        }

        /// <summary>
        /// Public entry point, also reached from the offline path in ConnectService. It sets 40%,
        /// and LobbyManager drives the bar from there to its completion callback.
        /// </summary>
        public void LoadObjects()
        {
            loading_.SetPercent(0.4f);

            SoundMgr.Instance.StopBgm(true, false);

            if (NetworkManager.Instance != null)
                NetworkManager.Instance.MsgCheck();

            GameManager.Instance.SendFriendList();

            GameManager.Instance.IsAutoRace = false;

            StartCoroutine(LobbyManager.Instance.LoadObject(loading_, delegate ()
            {
                loading_.SetPercent(1.0f);
                // The bar is set to full first, then the lobby open waits one stepDelay_.
                Invoke("GoToLobby", stepDelay_);
                return;
            }));
        }

        void GoToLobby()
        {
            AnalyticsManager.Instance.SendCampain(Constants.Ananlytics.PM_Entry_Lobby);
            
            // OpenMainUI returns false when it cannot open yet. The call is retried every
            // stepDelay_ until it returns true.
            if (UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY) == false)
            {
                Invoke("GoToLobby", stepDelay_);
            }
        }
    }
}

/// <summary>
/// Carries the tutorial flag into uLoadLobby.OnOpen.
/// </summary>
public class UILoadLobbyValue : UISystem.UIValueBase
{
    public bool isTutorial_;
}
