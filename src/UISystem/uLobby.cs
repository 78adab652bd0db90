/*
 * Runs the lobby main screen. On open it moves the audio listener to the UI camera, starts the
 * lobby music, sets up the out-game UI and the free gacha button, and hides the mode-select panel.
 * It then runs the first-entry popup chain once per IsFirstMoveLobby, or goes straight to
 * StartPopup_End. The chain shows the attendance reward, then the guest-login guide, then
 * StartPopup_End. StartPopup_End opens scenarios unless a new-car gift is shown. The scenario flow
 * goes OpenScenario, then CallBackCheckScenarioLevel, then FirstGuideScenario, and each step opens
 * at most one popup and passes the next step as that popup's callback. It also toggles showroom
 * mode and shares screenshots.
 */
using System.Collections;
using UnityEngine;
using Revolt3;
using System.Text;
using UnityEngine.UI;
using System.Collections.Generic;

namespace UISystem
{
    public class uLobby : MainUIBase
    {
        [SerializeField] private MySpinMouse spinMouse_;
        [SerializeField] public uGachaBtn gachaBtn_;
        [SerializeField] public GameObject objUI_;
        [SerializeField] private GameObject objShowroom_;
        /// <summary>
        /// Shown after lobby scenario 1 ends, via CallBackMoveModeSelect. It is hidden again on
        /// open and when its button is pressed.
        /// </summary>
        [SerializeField] private UIPanel Panel_MoveModeSelect;

        public AudioClip lobbyBgm_;

        public override eMainUI GetUIType()
        {
            return eMainUI.MU_LOBBY;
        }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            SoundMgr.Instance.MoveListener(UIManager.Instance.GetMainUICamera().transform);
            SoundMgr.Instance.SetBgm(lobbyBgm_, false);
            // Nulled after handing it over, so only the first open sets the track and later opens
            // just replay it.
            lobbyBgm_ = null;
            SoundMgr.Instance.PlayBgm(true);

            LobbyManager.Instance.OutGameUISetting();
            gachaBtn_.SetFreeGachaBtn();

            if (Panel_MoveModeSelect)
            {
                // Placed one depth above the parent panel so it draws over the lobby UI when
                // shown.
                Panel_MoveModeSelect.depth = GetComponentInParent<UIPanel>().depth + 1;
                Panel_MoveModeSelect.gameObject.SetActive(false);
            }

            if (GameManager.Instance.IsFirstMoveLobby)
            {
                // Cleared before the chain runs, so reopening the lobby skips the first-entry
                // popups until the flag is set again.
                GameManager.Instance.IsFirstMoveLobby = false;

                CheckStartPopup();
            }
            else
            {
                StartCoroutine(StartPopup_End());
            }

            spinMouse_.SetShowroom(false);

            GameManager.Instance.ShowLoading(false);
            yield return new WaitForSeconds(0.2f);
        }

        void OpenScenario()
        {
            int curChapter = GameManager.Instance.UserData.ProgressChapterNum;
            int curStage = GameManager.Instance.UserData.ProgressStageNum;
            MyData.Data.eScenarioPosition position = MyData.Data.eScenarioPosition.Lobby;

            // 서버이슈로인해 0 을 판단하는 곳이 있어서 제외처리해놓음
            if (curChapter < 1)
                curChapter = 1;

            {
                // On chapter 1 stage 1, the upgrade guide takes priority if not yet seen.
                // Confirming it opens the upgrade screen, and this path does not go on to the
                // level-up or daily guides.
                if (curChapter == 1 && curStage == 1
                    && false == GameManager.Instance.UserData.IsProgressedGuide(Constants.ScenarioID_Upgrade))
                {
                    DelegateDefault confirmCallBack = () => { UIManager.Instance.OpenMainUI(eMainUI.MU_UPGRADE); };

                    // guide 오픈
                    uScenario_Guide.Value scenarioData = new uScenario_Guide.Value(Constants.STR.CarUpgrade
                                                        , Constants.STR.Guide_Upgrade_Msg
                                                        , Constants.ScenarioID_Upgrade
                                                        , confirmCallBack);

                    // Recorded before the popup opens, so the guide cannot show twice even if it
                    // is closed early.
                    GameManager.Instance.UserData.AddToProgressGuide(Constants.ScenarioID_Upgrade);

                    UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_GUIDE, scenarioData);
                }
                else
                {
                    // Each scenario is keyed by chapter, stage and lobby position. It is recorded
                    // as seen before it is shown.
                    bool isProgressed = GameManager.Instance.UserData.IsProgressedScenario(curChapter, curStage, position);

                    //. 시나리오 아직 플레이 하지 않았으면 플레이
                    if (isProgressed == false)
                    {
                        MyData.Data.RV3_ScenarioChapterTable scenarioData = MyData.Data.DataManager.GetRV3_ScenarioChapterTable(curChapter, curStage, position);

                        //. 시나리오가 존재하는 경우.
                        if (scenarioData != null)
                        {
                            // 시나리오 진행 체크
                            GameManager.Instance.UserData.AddToProgressScenario(curChapter, curStage, position);

                            // Scenario 1 ends by showing the mode-select panel. All other
                            // scenarios continue to the level-up check.
                            if(scenarioData.ScenarioID == 1)
                            {
                                UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_LOBBY, new ScenarioUIValue(scenarioData.ScenarioID, CallBackMoveModeSelect));
                            }
                            else
                            {
                                UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_LOBBY, new ScenarioUIValue(scenarioData.ScenarioID, CallBackCheckScenarioLevel));
                            }
                        }
                        else
                        {
                            // No scenario exists for this stage, so the chain goes on as if one
                            // had played.
                            CallBackCheckScenarioLevel();
                        }
                    }
                    else
                    {
                        CallBackCheckScenarioLevel();
                    }
                }
            }
        }

        void CallBackMoveModeSelect()
        {
            if( Panel_MoveModeSelect )
            {
                Panel_MoveModeSelect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Runs only when the user data reports a level-up. The scenario is looked up by the
        /// current level and shown only if its ID is not yet marked. Either way, the chain ends at
        /// FirstGuideScenario.
        /// </summary>
        void CallBackCheckScenarioLevel()
        {
            // Level Up 시나리오
            if (GameManager.Instance.UserData.IsLevelUp == true)
            {
                MyData.Data.RV3_ScenarioLevelTable scenarioData = MyData.Data.DataManager.GetRV3_ScenarioLevelTable(GameManager.Instance.UserData.Level);
                
                if (scenarioData != null && false == GameManager.Instance.UserData.IsProgressedGuide(scenarioData.ScenarioID))
                {
                    // Marked complete before the guide is recorded and shown. Confirming the popup
                    // continues to FirstGuideScenario.
                    GameManager.Instance.UserData.MyInfo.SetLevelChapterComplete();

                    DelegateDefault confirmCallBack = () => { FirstGuideScenario(); };

                    GameManager.Instance.UserData.AddToProgressGuide(scenarioData.ScenarioID);

                    UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_LOBBY, new ScenarioUIValue(scenarioData.ScenarioID, confirmCallBack));
                }
                else
                {
                    FirstGuideScenario();
                }
            }
            else
            {
                FirstGuideScenario();
            }

        }

        void FirstGuideScenario()
        {
            int curChapter = GameManager.Instance.UserData.ProgressChapterNum;
            int curStage = GameManager.Instance.UserData.ProgressStageNum;

            //. 튜토리얼
            if (curChapter <= 1 && curStage >= 1)
            {
                //. 데일리 미션 가이드
                if (false == GameManager.Instance.UserData.IsProgressedGuide(Constants.ScenarioID_DailyMission))
                {
                    DelegateDefault confirmCallBack = () => { UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_DAILYMISSION, null); };

                    // guide 오픈
                    uScenario_Guide.Value scenarioData = new uScenario_Guide.Value(Constants.STR.Guide_DailyMission_Title
                                                        , Constants.STR.Guide_DailyMission_Msg
                                                        , Constants.ScenarioID_DailyMission
                                                        , confirmCallBack);

                    GameManager.Instance.UserData.AddToProgressGuide(Constants.ScenarioID_DailyMission);

                    UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_GUIDE, scenarioData);

                }
                else if (gachaBtn_.IsFreeGacha_ && false == GameManager.Instance.UserData.IsProgressedGuide(Constants.ScenarioID_FreeGacha))
                {
                    DelegateDefault confirmCallBack = () => { UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS, null); };

                    // guide 오픈
                    uScenario_Guide.Value scenarioData = new uScenario_Guide.Value(Constants.STR.Guide_FreeGacha_Title
                                                        , Constants.STR.Guide_FreeGacha_Msg
                                                        , Constants.ScenarioID_FreeGacha
                                                        , confirmCallBack);

                    GameManager.Instance.UserData.AddToProgressGuide(Constants.ScenarioID_FreeGacha);

                    UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_GUIDE, scenarioData);

                }
            }
        }

        public void OnClick_MoveModeSelect()
        {
            Debug.Log("!!! OnClick_MoveModeSelect");

            if (Panel_MoveModeSelect)
            {
                // The panel is hidden before the mode popup opens, which starts in campaign mode.
                Panel_MoveModeSelect.gameObject.SetActive(false);
            }

            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SELECT_MODE, new uPopupModeSelect.Value(eGameMode.CAMPAIGN, true));
        }

        public override IEnumerator OnReopen()
        {
            LightManager.Intance.ChangeLight(eLightType.LT_LOBBY);
            gachaBtn_.SetFreeGachaBtn();

            // A new-car check runs on reopen only when no first-entry chain is in progress.
            // StartPopup_End sets the list back to null when the chain finishes.
            if (startPopupList_ == null)
                LobbyManager.Instance.GetNewCar();
            
            return base.OnReopen();
        }

        public override IEnumerator OnClose()
        {
            LightManager.Intance.ChangeLight(eLightType.LT_NONE);
            return base.OnClose();
        }

        #region Showroom
        public void SetShowroom()
        {
            // Flips showroom mode. The normal UI and the showroom objects are always set to
            // opposite states.
            spinMouse_.SetShowroom(!spinMouse_.isShowroom);
            objUI_.SetActive(!spinMouse_.isShowroom);
            objShowroom_.SetActive(spinMouse_.isShowroom);
        }

        public void OnClick_Share()
        {
            // The share text combines the nickname, the upper-cased body type and the localized
            // body name of the selected car.
            string bodyType = GameManager.Instance.UserData.SelectedCarTableData.BodyTable.BodyType.ToString().ToUpper();
            string bodyName = GameManager.GetString(GameManager.Instance.UserData.SelectedCarTableData.BodyTable.CarBodyName);

            string desc = string.Format(Constants.STR.FBShare_Showroom_Desc, GameManager.Instance.UserData.Nickname, bodyType, bodyName);
            FaceBookMgr.Ins.UploadScreenShot(desc, CallbackUpload);
        }
        void CallbackUpload(NetworkManager.HttpResult _err, string _ErrorMsg = "")
        {
            // On success it logs a share event and shows a confirmation. On failure it shows the
            // server message if one was given, otherwise a generic popup for the result code.
            if (_err == NetworkManager.HttpResult.Success)
            {   //.결과창
                AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_ShareFB, Constants.Ananlytics.Label_Lobby, Constants.Ananlytics.Value_Count);

                uMsgBox_Ok.Value value = new uMsgBox_Ok.Value(Constants.STR.FBShare_Success);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, value);
            }
            else
            {
                if (_ErrorMsg.Length > 0)
                {
                    UIManager.OpenPopup(Constants.STR.Title_FaceBookPlatformBind, _ErrorMsg);
                }
                else
                {
                    UIManager.OpenErrorPopup(_err);
                }
            }
        }

        public void ShowroomTest()
        {
            // The integer Random.Range excludes its upper bound, so the index is always inside the
            // car list.
            int index = Random.Range(0, GameManager.Instance.UserData.CarTableDataList.Count);
            NewCarValue value = new NewCarValue(true, GameManager.Instance.UserData.CarTableDataList[index].CarJointID);
            UIManager.Instance.OpenMainUI(eMainUI.MU_SHOWROOM, value);
        }
        #endregion
        /// <summary>
        /// Built lazily by CheckStartPopup and set to null by StartPopup_End. A null value
        /// therefore means no first-entry chain is running.
        /// </summary>
        List<DelegateDefault> startPopupList_;
        /// <summary>
        /// Advances by one on each CheckStartPopup call.
        /// </summary>
        int startPopupIndex_;

        void CheckStartPopup()
        {
            //. 첫 로그인 처리 팝업 목록
            if(startPopupList_ == null)
            {
                startPopupList_ = new List<DelegateDefault>()
                {
                    //. 출석 보상
                    StartPopup_Attendence
                    //. 게스트 로그인
                    , StartPopup_GuestLogin
                };
            }

            //. 팝업 실행이 끝나면 게임 모드 선택 팝업 오픈
            if(startPopupIndex_ < startPopupList_.Count)
            {
                // Attendance continues to the guest step itself, which then ends in
                // StartPopup_End. So invoking the first entry runs the whole chain.
                startPopupList_[startPopupIndex_++]();
            }
            else
            {
                StartCoroutine(StartPopup_End());
            }
        }

        /// <summary>
        /// 출석보상 팝업
        /// </summary>
        void StartPopup_Attendence()
        {
            // A reward popup is shown only when attendance info exists with a positive key.
            // Closing it continues to the guest-login step.
            if ( GameManager.Instance.UserData.AttendenceInfo_ != null
                && GameManager.Instance.UserData.AttendenceInfo_.key > 0)
            {
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_DAILYREWARD, new uPopupDailyReward.Value(GameManager.Instance.UserData.AttendenceInfo_.key, StartPopup_GuestLogin));
            }
            else
            {
                StartPopup_GuestLogin();
            }
        }

        /// <summary>
        /// 게스트로그인 시 2Party SNS연동 유도
        /// </summary>
        void StartPopup_GuestLogin()
        {
            // Only guest accounts see the guide that prompts SNS linking. Its confirm callback, or
            // the non-guest branch, ends the chain.
            if(Constants.guest.Equals(NetworkManager.Instance.pid))
            {
                string title   = GameManager.GetString(10980);
                int    step    = 1005;
                string info    = GameManager.GetString(10981);

                uScenario_Guide.Value scenarioData = new uScenario_Guide.Value(title, info, step, () =>
                {
                    StartCoroutine(StartPopup_End());
                });

                UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_GUIDE, scenarioData);

            }
            else
            {
                StartCoroutine(StartPopup_End());
            }
        }

        /// <summary>
        /// 첫 로그인 처리팝업 종료 루틴
        /// </summary>
        IEnumerator StartPopup_End()
        {
            //. 차량 선물 팝업이 없을 때 시나리오 처리.
            if(!LobbyManager.Instance.GetNewCar())
            {
                while( UIManager.Instance.IsSubUILock )
                {
                    yield return new WaitForEndOfFrame();
                }
                OpenScenario();
            }

            // Reset in both cases, which lets OnReopen run its own new-car check afterwards.
            startPopupList_ = null;
        }
    }
}
