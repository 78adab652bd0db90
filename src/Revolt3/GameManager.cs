#if UNITY_IOS && !UNITY_EDITOR
#define _LIVE
#endif
using UnityEngine;
using System;
using System.Collections.Generic;

using Revolt3.Library.Input;
using Boomlagoon.JSON;
using MyData.Data;	//Data

using UISystem;

namespace Revolt3
{
    public class GameManager : MonoBehaviour
    {
        public string m_Android_Gcm_SenderID = string.Empty;
        private int lastNotificationId = 0;
        private bool IsSetLocalPush = false;

        public enum Scene : int
        {
            None = 0,
            Intro = 1,
            Lobby,
            Showroom,
            Race,
        }

        /// <summary>
        /// Singleton Instance
        /// </summary>
        static GameManager instance_ = null;
        /// <summary>
        /// Instance Getter
        /// </summary>
        public static GameManager Instance { get { return instance_; } }
        /// <summary>
        /// IOSNotification(iOS only)
        /// </summary>
        public string iOSToken { get; private set; } //get our new iOSToken
        [System.NonSerialized]
        public bool ReceiveUserData = false;
        private eGameQuality m_GameQuality = eGameQuality.HIGH;

        protected GameManager() { }

        //-----------------------------------------------------------------
        [SerializeField]
        private bool campaignAllClear_ = false;
        public bool IsCampaignClear
        {
            get { return campaignAllClear_; }
        }
        [SerializeField]
        private bool campaignAllEnter_ = false;
        [SerializeField]
        private bool InitTutorial_ = false;
        [SerializeField]
        private bool SkipTutorial_ = false;

        public bool IsAutoRace = false;
        public bool IsAutoNewCarOff = false;

        public bool IsCampaignEnter
        {
            get { return campaignAllEnter_; }
        }
        //-----------------------------------------------------------------
        public Race.RaceManager RaceManager { get; private set; }
        public User.Data UserData { get; private set; }
        public User.OptionInfo OptionInfo { get; private set; }
        //-----------------------------------------------------------------
        public eGameMode CurrentGameMode
        {
            get { return RaceManager.GameMode; }
            set { RaceManager.GameMode = value; }
        }

        public MyData.Data.ePlayType CurrentRaceMode
        {
            get
            {
                if (RaceManager == null)
                {
                    return MyData.Data.ePlayType.None;
                }
                return RaceManager.Mode;
            }
            set
            {
                if (RaceManager == null)
                {
                    RaceManager = new Race.RaceManager();
                }

                RaceManager.Mode = value;
            }
        }

        [SerializeField]
        private eMainUI startUI_ = eMainUI.MU_LOGO_DORSAREN;
        public eNationType myNation = eNationType.GBR;
        private bool m_IsTutorialRace = false;
        public bool TutorialRace
        {
            get 
            {
                return m_IsTutorialRace;
            }
            set
            {
                m_IsTutorialRace = value;
            }
        }
        public float BodyScale = 3.0f;
        public float ExcellentStartBoosterTime = 4.0f;
        public float GoodStartBoosterTime = 2.0f;
        //-----------------------------------------------------------------
        public bool IsAutoFlip = true;
        public bool IsFirstMoveLobby = true;
        private bool IsInitFriendList = false;

        private int currentChapterNum_ = -1;
        public int CurrentChapterNum
        {
            get
            { return currentChapterNum_; }

            set
            { currentChapterNum_ = value; }
        }

        private int currentStageNum_ = -1;
        public int CurrentStageNum
        {
            get
            { return currentStageNum_; }

            set
            { currentStageNum_ = value; }
        }

        public int CurrentStageID = -1;

        [HideInInspector]
        public int CurrentLimitGroupID = -1;    //LimitGroup
        [HideInInspector]
        public int CurrentLimitGroupSlot = -1;  //LimitGroup

        #region "For Local Data"
        public void InitUserInfo()
        {
            if (null == UserData)
            {
                GameObject userDataObject = GameObject.FindGameObjectWithTag(Constants.Tag.UserData);
                if (userDataObject != null)
                {
                    UserData = userDataObject.GetComponent<User.Data>();
                }
            }

            if (OptionInfo == null)
            {
                OptionInfo = new Revolt3.User.OptionInfo();
            }
            
            OptionInfo.RoadData();
        }
        #endregion

        /// <summary>
        /// <para>- Singleton Initialization </para>
        /// </summary>
        void Awake()
        {
            instance_ = this;
            DontDestroyOnLoad(gameObject);

            CheckGameQuality();

            IsFirstMoveLobby = true;

            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            RaceManager = new Race.RaceManager();

            // 취소 버튼 이벤트 등록
            CrossPlatformInputManager.SetClickEvent(Constants.Input.Cancel, OnCancelBtn);

            SoundMgr.Init();
            PlayerManager.Instance.Clear();
            InitUserInfo();
        }

        private void InitGCM()
        {
            AnalyticsManager.Instance.Init();

            ValuePotionManager.SetPushEnable(true);
            ValuePotionManager.InitGCM(m_Android_Gcm_SenderID);

            using (AndroidJavaClass javaLocale = new AndroidJavaClass("java.util.Locale"))
            using (AndroidJavaObject objLocale = javaLocale.CallStatic<AndroidJavaObject>("getDefault"))
            {
                Debug.Log("current Nation = " + objLocale.Call<string>("getDisplayCountry") + ", " + objLocale.Call<string>("getISO3Country"));

                string ISO3Country = objLocale.Call<string>("getISO3Country");
                Debug.Log("Select Nation : " + ISO3Country);

                if (Enum.IsDefined(typeof(eNationType), ISO3Country))
                    myNation = (eNationType)Enum.Parse(typeof(eNationType), ISO3Country);
            }

            GCM.Initialize();
            GCM.Register(m_Android_Gcm_SenderID);

            GCM.SetErrorCallback((errorId) => { Debug.Log("Error!!! " + errorId); });
            GCM.SetMessageCallback((table) => { Debug.Log("Message!!! " + table.ToString()); });
            GCM.SetRegisteredCallback((registrationId) => { Debug.Log("Registered!!! " + registrationId); });
            GCM.SetUnregisteredCallback((registrationId) => { Debug.Log("Unregistered!!! " + registrationId); });
            GCM.SetDeleteMessagesCallback((total) => { Debug.Log("DeleteMessages!!! " + total); });
        }

        public bool IsGameQuality(eGameQuality eQuality)
        {
            return m_GameQuality >= eQuality;
        }

        void CheckGameQuality()
        {
            UnityEngine.Rendering.GraphicsDeviceType eGraphicsType = SystemInfo.graphicsDeviceType;
            eGameQuality GameQuality = eGameQuality.HIGH;
            switch(eGraphicsType)
            {
                case UnityEngine.Rendering.GraphicsDeviceType.OpenGLES2: GameQuality = eGameQuality.LOW; break;
            }

            m_GameQuality = GameQuality;
        }

        void OnApplicationPause(bool pauseStatus)
        {
            Debug.Log("!!! OnApplicationPause : IsSetLocalPush = " + IsSetLocalPush + " pauseStatus = " + pauseStatus);
            if (pauseStatus)    //Pause
            {
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            else
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }

            if (!ReceiveUserData)
            {
                Debug.Log("!!! OnApplicationPause : ReceiveUserData == false");
                return;
            }

            if (pauseStatus)
            {
                if (IsSetLocalPush)
                {
                    return;
                }

                IsSetLocalPush = true;

                GCM.ClearAllNotifications();

                if (GCM.GetNotificationsEnabled())
                {
                    long l_fullChargeTime = UserData.BatteryFullChargeTime(eTicketType.Battery);
                    if (l_fullChargeTime > 0)
                    {
                        Debug.Log("!!! l_fullChargeTime = " + l_fullChargeTime);
                        GCM.SendNotification(1, l_fullChargeTime + 60, Constants.STR.PushNotification_FullBatteryTitle, Constants.STR.PushNotification_FullBattery);
                    }

                    long l_FreeStandartGachaTime = UISystem.uGachaBtn.FreeStandartGachaTime();
                    if (l_FreeStandartGachaTime > 0)
                    {
                        Debug.Log("!!! l_FreeStandartGachaTime = " + l_FreeStandartGachaTime);
                        GCM.SendNotification(2, l_FreeStandartGachaTime + 60, Constants.STR.PushNotification_FreeGachaTitle, Constants.STR.PushNotification_FreeStandardGacha);
                    }

                    long l_FreePremiumGachaTime = UISystem.uGachaBtn.FreePremiumGachaTime();
                    if (l_FreePremiumGachaTime > 0)
                    {
                        Debug.Log("!!! l_FreePremiumGachaTime = " + l_FreePremiumGachaTime);
                        GCM.SendNotification(3, l_FreePremiumGachaTime + 60, Constants.STR.PushNotification_FreeGachaTitle, Constants.STR.PushNotification_FreePremiumGacha);
                    }
                }
            }
            else
            {
                GCM.ClearAllNotifications();
                IsSetLocalPush = false;
            }
        }

        public bool IsDeviceTokenReceived { get; private set; }

        /// <summary>
        /// First Start or After Exit
        /// </summary>
        void Start()
        {
            InitGCM();
            IsSetLocalPush = false;

            if (InitTutorial_)
            {
                PlayerPrefs.SetInt("tutorial_clear", 0);
                SkipTutorial_ = false;
            }

            if (SkipTutorial_)
            {
                PlayerPrefs.SetInt("tutorial_clear", 1);
            }

            UIManager.Instance.OpenMainUI(startUI_);
            UIManager.Instance.SetDbgCode("Graphic = " + SystemInfo.graphicsDeviceType.ToString());
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
            UIManager.Instance.SetDbgCode("m_Unique_Id = " + SystemInfo.deviceUniqueIdentifier);
#endif
        }

        /// <summary>
        /// Inapp iOS Notification
        /// </summary>
        /// <param name="token">Token.</param>
        void OnDeviceTokenReceived(IOSNotificationDeviceToken token)
        {
            Debug.LogWarning("OnTokenReceived : " + token.tokenString);
            iOSToken = token.tokenString;
            IOSNotificationController.OnDeviceTokenReceived -= OnDeviceTokenReceived;
            IsDeviceTokenReceived = true;

            if (NetworkManager.Instance.IsConnected)
            {
                NetworkManager.Instance.SendRegisterGCM(iOSToken);
            }
        }

        /// <summary>
        /// Inapp iOS Notification
        /// </summary>
        /// <param name="notification">Notification.</param>
        private void HandleOnLocalNotificationReceived(ISN_LocalNotification notification)
        {
            Debug.LogWarning("!!! HandleOnLocalNotificationReceived");
        }

        void OnNotificationScheduleResult(ISN_Result res)
        {
            IOSNotificationController.OnNotificationScheduleResult -= OnNotificationScheduleResult;
        }

        void GetLocale(ISN_Locale locale)
        {
            Debug.Log("GetLocale : " + locale.CountryCode);
            if (Enum.IsDefined(typeof(eNationType2), locale.CountryCode))
                myNation = (eNationType)Enum.Parse(typeof(eNationType2), locale.CountryCode);

            IOSNativeUtility.OnLocaleLoaded -= GetLocale;
        }

        public void UserLogout()
        {
            if (FaceBookMgr.IsLoggedIn)
                FaceBookMgr.LogOut();

            ReceiveUserData = false;

            LobbyManager.Instance.ReleasePlayerCar();
            IsFirstMoveLobby = true;

            UserData.InitData();
            NetworkManager.Instance.InitData();

            IsInitFriendList = false;

            UIManager.Instance.OpenMainUI(eMainUI.MU_LOADLOBBY);
        }

        public MyData.Data.RV3_CampaignModeTable GetCurrentCampaignModeTable()
        {
            return MyData.Data.DataManager.GetRV3_CampaignModeTable(GameManager.Instance.CurrentStageID);
        }

        public float GetTrackDifficulty()
        {
            return MyData.Data.DataManager.GetRV3_CampaignModeTable(GameManager.Instance.CurrentStageID).TrackDifficulty;
        }

        public void InitLoad()
        {
        }
        
        /// <summary>
        /// Sync Friend List with Server
        /// </summary>
        public void SendFriendList()
        {
            if (IsInitFriendList)
            {
                return;
            }

            if (NetworkManager.Instance != null && NetworkManager.Instance.connectServer_)
            {
                NetworkManager.Instance.SendFriendList(0, (_err, _json) =>
                {
                    if (_err == NetworkManager.HttpResult.Success)
                    {
                        IsInitFriendList = true;
                        Instance.UserData.FromJsonObjectFriendList(_json);

                    }
                    else
                    {
                        UISystem.UIManager.OpenErrorPopup(_err);
                    }
                });
            }
        }
        void FixedUpdate()
        {
            CrossPlatformInputManager.FixedUpdateUnityInput();
        }

        void Update()
        {
            if (RaceManager != null)
            {
                RaceManager.Update();
            }

            CrossPlatformInputManager.UpdateUnityInput();
        }

        void OnDestroy()
        {
            Time.timeScale = 1.0f;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            CrossPlatformInputManager.DeleteClickEvent(Constants.Input.Cancel, OnCancelBtn);

            if (null == instance_) return;
            instance_ = null;
        }

        void OnApplicationQuit()
        {
            Debug.Log("!!! OnApplicationQuit : IsSetLocalPush = " + IsSetLocalPush);
            if (IsSetLocalPush)
            {
                return;
            }
            IsSetLocalPush = true;

            if (!ReceiveUserData)
            {
                Debug.Log("!!! OnApplicationQuit : ReceiveUserData == false");
                return;
            }

            if (GCM.GetNotificationsEnabled())
            {
                long l_fullChargeTime = UserData.BatteryFullChargeTime(eTicketType.Battery);
                if (l_fullChargeTime > 0)
                {
                    Debug.Log("!!! 1 BatteryFullChargeTime = " + l_fullChargeTime);
                    GCM.SendNotification(1, l_fullChargeTime + 60, Constants.STR.PushNotification_FullBatteryTitle, Constants.STR.PushNotification_FullBattery);
                }

                long l_FreeStandartGachaTime = UISystem.uGachaBtn.FreeStandartGachaTime();
                if (l_FreeStandartGachaTime > 0)
                {
                    Debug.Log("!!! 2 FreeStandartGachaTime = " + l_FreeStandartGachaTime);
                    GCM.SendNotification(2, l_FreeStandartGachaTime + 60, Constants.STR.PushNotification_FreeGachaTitle, Constants.STR.PushNotification_FreeStandardGacha);
                }

                long l_FreePremiumGachaTime = UISystem.uGachaBtn.FreePremiumGachaTime();
                if (l_FreePremiumGachaTime > 0)
                {
                    Debug.Log("!!! 3 FreePremiumGachaTime = " + l_FreePremiumGachaTime);
                    GCM.SendNotification(3, l_FreePremiumGachaTime + 60, Constants.STR.PushNotification_FreeGachaTitle, Constants.STR.PushNotification_FreePremiumGacha);
                }
            }
        }

        public void Exit()
        {
            Application.Quit();
        }
        public void StartCountDown()
        {
            RaceManager.ReadyRace();
        }

        public void Restart()
        {
            if (uStage.UI != null)
            {
                uStage.UI.Reset();
            }

            if (ReplayMgr.Ins.IsReplayMode_ == false)
            {
                ReplayMgr.Ins.ResetRecording();
                ReplayMgr.Ins.SetRecording(true);
            }
            else
            {
                ReplayMgr.Ins.SetRecording(false);

            }
            ReplayMgr.Ins.ResetUpdate();

            RaceManager.Restart();
            CameraManager.Instance.Init();
        }

        public void ReadyRace()
        {
            switch (CurrentRaceMode)
            {
                case MyData.Data.ePlayType.Speed:
                case MyData.Data.ePlayType.Item:
                    {
                        if (UISystem.uStage.UI != null)
                        {
                            UISystem.uStage.UI.LinkDelegate();
                        }
                    }
                    break;
            }
        }

        void OnCancelBtn()
        {
            // 뒤로가기 버튼처리를 여기서 중앙 관리하자.
            if (uExitMenu.Instance.activeSelf)
            {
                uExitMenu.Instance.OnClick_Continue();
            }
            else if (uWating.Instance.activeSelf)
            {
                uExitMenu.Instance.Event_CancelBtn();
            }
            else
            {
                eSubUI uiType = UIManager.Instance.GetCurSubUIType();
                if (eSubUI.SU_NONE != uiType)
                {
                    UIManager.Instance.GetCurSubUI().OnKeyEscape();
                }
                else
                {
                    UIManager.Instance.GetCurMainUI().OnKeyEscape();
                }
            }
        }
        #region "RaceTable"
        static MyData.Data.RV3_NitroChargeSpeedTable[] NitroChargeSpeedTables = null;
        static MyData.Data.RV3_NitroChargeTimeTable[] NitroChargeTimeTables = null;
        public static void SetRaceTable()
        {
            if (NitroChargeSpeedTables == null || NitroChargeSpeedTables.Length == 0)
            {
                NitroChargeSpeedTables = MyData.Data.DataManager.GetRV3_NitroChargeSpeedTables();
            }

            if (NitroChargeTimeTables == null || NitroChargeTimeTables.Length == 0)
            {
                NitroChargeTimeTables = MyData.Data.DataManager.GetRV3_NitroChargeTimeTables();
            }
        }
        public static MyData.Data.RV3_NitroChargeSpeedTable GetNitroChargeSpeedTable(int _Index)
        {
            if (_Index >= NitroChargeSpeedTables.Length)
            {
                return NitroChargeSpeedTables[NitroChargeSpeedTables.Length - 1];
            }
            return NitroChargeSpeedTables[_Index];
        }
        public static MyData.Data.RV3_NitroChargeTimeTable GetNitroChargeTimeTables(int _Index)
        {
            if (_Index >= NitroChargeTimeTables.Length)
            {
                return NitroChargeTimeTables[NitroChargeTimeTables.Length - 1];
            }
            return NitroChargeTimeTables[_Index];
        }
        public static int GetNitroChargeTimeTablesCount()
        {
            if (NitroChargeTimeTables == null)
            {
                return 0;
            }
            return NitroChargeTimeTables.Length;
        }
        #endregion

        #region "StaticMethod"
        public static string GetEnumString(string v_ID)
        {
            RV3_StringEnumTable _Table = DataManager.GetRV3_StringEnumTable(v_ID);
            if (null == _Table) return v_ID;
            return DataManager.GetRV3_StringEnumTable(v_ID).Desc;
        }
        public static string GetString(int v_ID)
        {
            RV3_StringTable _Table = DataManager.GetRV3_StringTable(v_ID);
            if (null != _Table)
            {
                return DataManager.GetRV3_StringTable(v_ID).Desc;
            }

            Debug.LogError("Not Find StringTable : ID = " + v_ID);

            return string.Empty;
        }
        #endregion
        #region "Basic Method"
        public static int GetBodyDecalTableIndex(RV3_CarDecalGroupTable _Table, int _Slot)
        {
            switch (_Slot)
            {
                case 0: return _Table.Index1;
                case 1: return _Table.Index2;
                case 2: return _Table.Index3;
                case 3: return _Table.Index4;
                case 4: return _Table.Index5;
            }
            return 0;
        }
        #endregion
        public static void ResetProjector(Transform v_Obj)
        {
            Projector[] _Projectors = v_Obj.GetComponentsInChildren<Projector>(true);
            for (int i = 0; i < _Projectors.Length; ++i)
            {
                if (_Projectors[i] == null) continue;
                if (_Projectors[i].material == null)
                {
                    Revolt3.Car.CarController carTemp = _Projectors[i].GetComponentInParent<Revolt3.Car.CarController>();
                    if(carTemp != null)
                    {
                        Debug.LogError(" ResetProjector : Projector material == null : Car name = " + carTemp.name);
                    }
                    else
                    {
                        Debug.LogError(" ResetProjector : Projector material == null : name = " + _Projectors[i].name);
                    }

                    continue;
                }

                string ShaderName = _Projectors[i].material.shader.name;
                if (ShaderName.Contains("Standard") || ShaderName.Contains("Mobile/") || ShaderName.Contains("Legacy Shaders/")) continue;
                _Projectors[i].material.shader = Shader.Find(_Projectors[i].material.shader.name);
            }
        }
        public static void ResetProjector(GameObject v_Obj)
        {
            ResetProjector(v_Obj.transform);
        }
        public void ShowLoading(bool IsShow)
        {
            uWating.Instance.SetActive(IsShow);
        }

        public bool IsShowDebugCode { get { return m_ShowDebugCode; } }
        [SerializeField]
        private bool m_ShowDebugCode = false;
    }
}
