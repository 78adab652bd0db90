/*
 * Runs the startup patch screen. On open it resets the loading bar, starts the music and shows the
 * version label. It then runs a coroutine that loads SQLite data through the PatchManager on the
 * same GameObject. With no server connection or no internet it stops there and shows a message box
 * that offers exit, plus offline entry when saved user data loads. Otherwise it passes four
 * callbacks to PatchManager.StarPatch, and those open message boxes or move the bar as the version
 * check, file list and download progress. Completion runs MoveUI, which readies bundles and
 * defaults and then opens the tutorial race or the lobby loader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


using Revolt3;

namespace UISystem
{
	public class uDownload : MainUIBase
    {
        /// <summary>
        /// Set to download mode on each open. The patch callbacks then feed it file counts and
        /// percentages.
        /// </summary>
        [SerializeField]
        uLoadingBar loading_; 
        [SerializeField]
        uToolTip toolTip_;

        [SerializeField]
        private AudioClip acBGM;

        [SerializeField]
        private UILabel m_Version;

        /// <summary>
        /// Fetched from this GameObject in OnOpen. CorLoadSqliteData and every patch callback use
        /// it, so OnOpen must run before any of them.
        /// </summary>
        PatchManager patchMgr_;

        /// <summary>
        /// Reset on open and set once loadSqliteData has finished. Nothing else in this class reads
        /// it.
        /// </summary>
        bool initSqliteData_;

        public override eMainUI GetUIType()
        {
            return eMainUI.MU_DOWNLOAD;
        }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            initSqliteData_ = false;

            loading_.Init(eLoadingBarType.DOWNLOAD);

            // The clip is nulled after it is handed to SoundMgr, so only the first open sets the
            // music. Later opens skip this block and leave the current track alone.
            if( acBGM != null )
            {
                SoundMgr.Instance.SetBgm(acBGM, false);
                acBGM = null;
                SoundMgr.Instance.PlayBgm(false);
            }

            if( m_Version != null )
            {
                // 버전 정보를 표시한다.
                if(NetworkManager.Instance.IsLive()) {
                    m_Version.text = $"Vers { Constants.LocalGameVersion}.{ Constants.LocalHighVersion}.{ Constants.LocalLowVersion}";
                }
                else {
                    m_Version.text = $"{NetworkManager.Instance.ServerType.ToString()} Vers { Constants.LocalGameVersion}.{ Constants.LocalHighVersion}.{ Constants.LocalLowVersion}";
                }
            }

            patchMgr_ = this.gameObject.GetComponent<PatchManager>();

            // Started but not awaited. OnOpen yields once and returns while the data load and the
            // patch flow go on in the background.
            StartCoroutine(CorLoadSqliteData());

            yield return null;
        }

        public override void OnKeyEscape()
        {
        }

        private IEnumerator CorLoadSqliteData()
        {
            // Waits for the SQLite load to finish before any connection check or patch step runs.
            yield return StartCoroutine(patchMgr_.loadSqliteData());

            initSqliteData_ = true;

            // 서버에 연결되지 않았거나, 인터넷 연결이 안되어 있으면 게임접속을 막아 버린다.
            // 만일 네트웍은 실패 했으나 진입이 가능한 상태일때 서버에 접속을 하지 못하도록 막아 버린다.
            if (NetworkManager.Instance.connectServer_ == false || Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Clears the flag even when only the internet check failed. Later screens such as
                // uLoadLobby.ConnectService then take their offline path.
                NetworkManager.Instance.connectServer_ = false;

                // If no saved user data loads, the player can only exit. Otherwise a
                // confirm/cancel box offers offline entry, which skips patching and goes straight
                // to PatchCompleteCallback, or exit.
                if(GameManager.Instance.UserData.Load() == false)
                {
                    uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value( Constants.STR.PleaseConnectInternet ,this.Callback_Exit);
                    UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue);
                }
                else
                {
                    uMsgBox_YesNo.Value myValue = new uMsgBox_YesNo.Value(
                        string.Empty
                        , eCautionButtonType.CONFIRM_CANCLE
                        , this.Callback_OfflineAccess
                        , this.Callback_Exit);

                    myValue.SetMsg(Constants.STR.PleaseConnectInternet);

                    UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, myValue);                
                }             
                
                // Returning here keeps StarPatch from running while offline.
                yield break;
            }

            // Order of arguments: version-state handler, file-list result, download progress, and
            // final completion.
            patchMgr_.StarPatch(
                this.PatchVersionCheckComplete
                , this.VersionCheckComplete
                , this.DownLoadComplete
                , this.PatchCompleteCallback);

            // The tooltip is optional in the scene, so a missing reference only skips the tips.
            if (toolTip_ != null) 
            {
                toolTip_.PlayToolTip();
            }
        }

        /// <summary>
        /// _state carries an ePatchState value, not a pass/fail code; unknown states are ignored.
        /// </summary>
        void PatchVersionCheckComplete(int _state, string _ErrorMsg = "")
        {
            // The int is cast to ePatchState. Any value without a case falls to default and does
            // nothing.
            switch((Constants.ePatchState)_state)
            {
                // No update needed from the store, so it goes straight on to building the download
                // list.
                case Constants.ePatchState.Download:
                    {
                        this.CallBack_NextCreateDownLoadList();
                    }
                    break;

                case Constants.ePatchState.LoadError:
                    {
						Debug.Log("Path Version Check Error!! 1");

                        uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value(_ErrorMsg, this.Callback_FileLoadError);

                        UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue);
                    }
                    break;

                // A single-button box whose only outcome is opening the store and quitting, so
                // this update cannot be skipped.
                case Constants.ePatchState.GoToMarket:
                    {
						Debug.Log("Path Version Check Error!! 2");

                        uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value(Constants.STR.NewUpdate_Market2, this.Callback_GoToMarket);

                        UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue);
                    }
                    break;

                // The player can choose. Yes opens the store and quits. No goes on to the download
                // list with the current app.
                case Constants.ePatchState.ChoiceMarket:
                    {
						Debug.Log("Path Version Check Error!! 3");

                        uMsgBox_YesNo.Value myValue = new uMsgBox_YesNo.Value(
                            string.Empty
                            , eCautionButtonType.YES_NO
                            , this.Callback_GoToMarket
                            , this.CallBack_NextCreateDownLoadList);

                        // The message is formatted with the app version PatchManager reports.
                        myValue.SetMsg( string.Format(Constants.STR.NewUpdate_Market, patchMgr_.AppVersion) );

                        UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, myValue);
                    }
                    break;

                // Server maintenance or outage: the OK button quits the app.
                case Constants.ePatchState.ServerDown:
                    {
						Debug.Log("Path Version Check Error!! 4");

                        uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value(Constants.STR.CheckServer, this.Callback_GoHome);

                        UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue);
                    }
                    break;

                default:
                    break;
            }
        }

        void VersionCheckComplete(int _error, int _count, long _totalSize, string _ErrorMsg = "")
        {
            // Only 1 counts as failure. Any other value is treated as success.
            if(_error == 1)
            {
                Debug.Log("Version Check Error!!");
                uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value(_ErrorMsg, Callback_Exit);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue);
            }
            else
            {
                Debug.Log("VersionCheck : " + _error + ", " + _count + ", " + _totalSize);

                // The total comes from the file count and the loaded count restarts at 0 before
                // any download begins.
                loading_.SetTotalCount(_count);
                loading_.SetLoadCount(0);

                CheckWifiDownload(_totalSize);
            }            
        }

        void DownLoadComplete(int error, int count, int totalCount, long currentSize, long totalSize, string _ErrorMsg = "")
        {
            // As in VersionCheckComplete, 1 is a failure and closes the app after the message.
            if(error == 1)
            {
                uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value(_ErrorMsg, this.Callback_Exit);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue);
            }
            else
            {
                loading_.SetLoadCount(count);

                // The bar shows a byte ratio, not the file ratio. For example, 5 MB of 20 MB gives
                // 0.25.
                float percent = (float)currentSize / totalSize;
                loading_.SetPercent(percent);
            }
        }

        void CheckWifiDownload(long _totalSize)
        {
            // When bytes need downloading, the player confirms first and the OK button calls
            // patchMgr_.StartDownload. For example, 5,242,880 bytes shows as "5.0".
            if(_totalSize > 0)
            {
                float mb = _totalSize / (1024.0f * 1024.0f);

				uMsgBox_Ok.Value myValue = new uMsgBox_Ok.Value(string.Format(Constants.STR.DownloadUpdate, mb.ToString("0.0")), patchMgr_.StartDownload);

                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, myValue );
            }
            else
            {
                // Nothing to download: the version file is written and completion runs at once,
                // with no prompt.
                patchMgr_.CheckWriteVersionFile();

                PatchCompleteCallback();
            }
        }

        /// <summary>
        /// Reached from a zero-size check, from offline access, or from PatchManager after
        /// downloading. It fills the bar and starts the move to the next screen.
        /// </summary>
        void PatchCompleteCallback()
        {
            Debug.Log("Patch Complete");
            loading_.SetPercent(1.0f);

            StartCoroutine(MoveUI());
        }

        // 디폴트 값을 여기에서 초기화 한다. VersionCheck를 한 이 시점이 가장 마지막 시점이다.
        public void InitDefaultData()
        {
            // Initializes the three global-weight tables. The language comes from PlayerPrefs, and
            // the system language is used when that key was never saved.
            Constants.GlobalWeight_REAL.Init();
            Constants.GlobalWeight_INT.Init();
            Constants.GlobalWeight_TEXT.Init();

            MyData.Data.DataManager.SetMyLanguage((SystemLanguage)PlayerPrefs.GetInt(Constants.PlayerPrefs.MyLanguage, (int)Application.systemLanguage));
        }

        IEnumerator MoveUI()
        {
            // Waits for BundleMgr to initialize before defaults and the sound-bundle preloads run.
            yield return StartCoroutine(BundleMgr.Ins.Initialize());

            // 디폴트 값을 여기에서 초기화 한다. VersionCheck를 한 이 시점이 가장 마지막 시점이다.
            InitDefaultData();

            SoundMgr.Instance.LoadBundleCarSound();     // 차량 엔진사운드 번들 미리로드
            SoundMgr.Instance.LoadBundleItemSound();    // Item 효과음 번들 미리로드

            // Opening a main UI is only attempted after the current main-UI lock is released.
            while (UIManager.Instance.IsMainUILock)
            {
                yield return new WaitForEndOfFrame();
            }

            // The loading overlay shows for one physics step, then hides, followed by a 0.1 s
            // pause.
            GameManager.Instance.ShowLoading(true);

            yield return new WaitForFixedUpdate();

            GameManager.Instance.ShowLoading(false);
            yield return new WaitForSeconds(0.1f);

            AnalyticsManager.Instance.SendCampain(Constants.Ananlytics.PM_Entry_Login);

            //. 튜토리얼 처리
            int iTutorialFlag = PlayerPrefs.GetInt("tutorial_clear",0);

            if(iTutorialFlag.Equals(0))
            {
                LobbyToRaceValue uiValue = new LobbyToRaceValue();

                uiValue.GameMode_ = eGameMode.CAMPAIGN;
                uiValue.raceMode_ = MyData.Data.ePlayType.Speed;
                uiValue.stageID_  = 1;
                // The tutorial uses campaign stage 1 in speed mode, with the speed track ID read
                // from that stage's campaign table row.
                uiValue.trackID_ = MyData.Data.DataManager.GetRV3_CampaignModeTable(uiValue.stageID_).TrackIDSpeed;

                UIManager.Instance.OpenMainUI(eMainUI.MU_LOAD_TUTORIAL_RACE, uiValue);
            }
            else
            {
                UIManager.Instance.OpenMainUI(eMainUI.MU_LOADLOBBY);
            }
            yield break;
        }

        void Callback_Exit()
        {
            // Used for fatal errors and the no-data offline case: the app closes.
            Application.Quit();
        }

        void Callback_OfflineAccess()
        {
            // Offline entry skips patching entirely and goes straight to the completion path.
            PatchCompleteCallback();
        }

        void Callback_FileLoadError()
        {
            Application.Quit();
        }

        void Callback_GoToMarket()
        {
            // Opens the store page for the app, then closes it so the player can install the
            // update.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsaren.revolt3");
            Application.Quit();
        }

        void CallBack_NextCreateDownLoadList()
        {
            // Runs PatchManager's download-list coroutine on this component. It is used by the
            // Download state and by the No answer in ChoiceMarket.
            StartCoroutine(patchMgr_.CreateDownLoadList());
        }

        void Callback_GoHome()
        {
            // The server-down box closes the app in the same way as the other error callbacks.
            Application.Quit();
        }
    }
}
