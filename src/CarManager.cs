/*
 * Spawns the race cars for campaign, tutorial, grand-prix and multiplayer races on start-line
 * transforms, and later returns them to ResourceManager. Each Load coroutine clears the pending
 * controller list, sets the replay car count unless a replay is playing, and spawns cars one at a
 * time through SetPlayerCar or SetAICar, pausing briefly between cars. LoadModelsToInit then waits
 * until every pending controller reports its data loaded and initialises its models. Inside each
 * spawn, steps are split by WaitForFixedUpdate yields. The singleton is set in Awake, and
 * localPlayerCarController_ is filled while spawning and read by IsViewAtLocalPlayer and
 * IsLocalPlayer.
 */
using Revolt3;
using Revolt3.AI;
using Revolt3.Car;
using Revolt3.Mode;
using Revolt3.Replay;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Data = MyData.Data;

/// <summary>

/// 차량 생성 및 제거

/// </summary>

public class CarManager : MonoBehaviour
{
    /// <summary>

    /// 로우 퀄리티 에서 변경할 쉐이더

    /// </summary>

    Shader m_LowCarShader = null;
    /// <summary>
    /// Resolved once in Awake; renderers whose shader is named "Custom/Test4" are switched to it
    /// whenever the game quality is not HIGH.
    /// </summary>
    public Shader LowCarShader { get { return m_LowCarShader; } }

    /// <summary>

    /// 차량 세팅정보

    /// </summary>

    int myOnroadAI = 101;
    /// <summary>
    /// Along with myOnroadAI above, these are setting-table IDs that SetPlayerCar picks by body
    /// type: Onroad uses 101, Buggy uses 201, and any other body type uses 301.
    /// </summary>
    int myBuggyAI = 201;
    int myMonsterAI = 301;

	/// <summary>

	/// 플레이어 차량 제어 스크립트.

	/// </summary>

	CarController localPlayerCarController_;

	#region Skid Distance

	/// <summary>

	/// 생성되는 차량 리스트

	/// </summary>

	List<CarController> m_CarConList = new List<CarController>();

    /// <summary>
    /// Visibility window around the local player's track rate used by IsViewAtLocalPlayer: from
    /// 0.005 behind the player to 0.1 ahead of them, on a rate that wraps at 1.0.
    /// </summary>
    readonly float MAX_SHOW_SKIDTRAIL_RATE = 0.1f;
    readonly float MIN_SHOW_SKIDTRAIL_RATE = -0.005f;
	#endregion

    /// <summary>

    /// 생성된 차량 리스트

    /// </summary>

    List<GameObject> carList_ = new List<GameObject>();

    /// <summary>
    /// Set in Awake, so it stays null until this component has awoken; if a second CarManager
    /// awakes, it replaces the first.
    /// </summary>
    static CarManager instance_ = null;

    public static CarManager Instance
    {
        get { return instance_; }
    }

    void Awake()
    {
        instance_ = this;

        if (m_LowCarShader == null)
        {
            // Shader.Find returns null when the shader is not available in the build, in which
            // case the low-quality swap assigns null.
            m_LowCarShader = Shader.Find("Mobile/VertexLit");
        }
    }

    /// <summary>

    /// 로컬 유저 차량정보 가져오기

    /// </summary>

    /// <returns></returns>

    public CarController GetLocalPlayerCarController()
    {
        // Null until a spawn coroutine assigns a local car, and again after ReleaseCar.
        return localPlayerCarController_;
    }

    /// <summary>

    /// 렉방지를 위해 보이는 부분만 스킨궤적을 남긴다.

    /// </summary>

    /// <param name="fRate"></param>

    /// <returns></returns>

    public bool IsViewAtLocalPlayer(float fRate)
    {
        // Without a local player, every position counts as visible.
        if (localPlayerCarController_ == null)
            return true;

        bool bView = true;

        // Mathf.Repeat wraps both bounds into [0, 1). Example: CurRate 0.95 gives max 0.05 and min
        // 0.945, so the window crosses the finish point.
        float fMaxRate = Mathf.Repeat(localPlayerCarController_.CurRate + MAX_SHOW_SKIDTRAIL_RATE, 1.0f);
        float fMinRate = Mathf.Repeat(localPlayerCarController_.CurRate + MIN_SHOW_SKIDTRAIL_RATE, 1.0f);

        // Window does not wrap: fRate is visible only inside [min, max]. Example: CurRate 0.5
        // gives [0.495, 0.6], so 0.7 is hidden.
        if (fMaxRate > fMinRate)
        {
            if (fMinRate > fRate || fRate > fMaxRate)
                bView = false;
        }
        else
        {
            // Window wraps past 1.0: fRate is hidden only in the gap between max and min. With min
            // 0.945 and max 0.05, 0.98 and 0.02 are visible and 0.5 is hidden.
            if ( (fMinRate > fRate) && (fRate > fMaxRate))
                bView = false;
        }

        return bView;
    }

    public bool IsLocalPlayer(CarController cCar)
    {
        // A null argument or no local car both give false rather than an exception.
        if (localPlayerCarController_ == null || cCar == null)
            return false;

        return localPlayerCarController_.Equals(cCar);
    }

    #region SetPlayerCarFunction

    /// <summary>

    /// 멀티게임에서 사용중인 차를 생성한다.

    /// </summary>

    /// <returns></returns>

    public IEnumerator LoadMultiCar()
    {
        // Emptied first so LoadModelsToInit only waits for the cars spawned by this call.
        m_CarConList.Clear();

        // The replay car count uses the full user list length, including slots that are skipped
        // below.
        if (!ReplayMgr.Ins.IsReplayMode_)
            ReplayMgr.Ins.InitCarCount(MultiMgr.Instance.UserList.Count);

        for (int i = 0; i < MultiMgr.Instance.UserList.Count; ++i)
        {
            // An entry whose uuid is 0 gets no car, which leaves its start line empty.
            if (MultiMgr.Instance.UserList[i].uuid.Equals(0))
            {
                continue;
            }

            // The user index doubles as the start line, and SetPlayerCar uses it again to look up
            // that user in UserList.
            yield return StartCoroutine(SetPlayerCar(i, MultiMgr.Instance.UserList[i].carinfo, true));
            yield return new WaitForSeconds(0.1f);

        }

        // Does not continue until every spawned car has finished loading data and initialising its
        // models.
        yield return StartCoroutine(LoadModelsToInit());

        m_CarConList.Clear();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>

    /// 현재 선택된 스테이지의 차량 그룹을 넣어준다.

    /// </summary>

    /// <param name="iStage"></param>

    /// <param name="_mode"></param>

    /// <returns></returns>

    public IEnumerator LoadCar(Data.ePlayType _mode, int iStage)
    {
        m_CarConList.Clear();

        Data.RV3_AICarGroupTable cCarGroupTable = GetAICarGroupTable(iStage);
        if (cCarGroupTable == null)
        {
            Debug.LogError("RV3_AICarGroupTable is null");
        }

        int iLocalPlayerLine = cCarGroupTable == null ? 0 : cCarGroupTable.AICarCount >= Constants.MaxPlayer ? Constants.MaxPlayer -1 : cCarGroupTable.AICarCount; // 마지막 경로에 나의 차가 온다.
        if (iLocalPlayerLine.Equals(0))
        {
            Debug.LogError("My Car Controller is Nothing In LoadCar()");
        }
		if (!ReplayMgr.Ins.IsReplayMode_) 
		{
			// The value handed over is the player's line index, which equals the number of AI cars
			// when the count is not capped.
			ReplayMgr.Ins.InitCarCount(iLocalPlayerLine);
		}

        bool IsBossStage = false;
        // On a campaign Boss stage, only the AI car from slot 1 is flagged as the boss.
        if ( GameManager.Instance.CurrentGameMode == eGameMode.CAMPAIGN && GameManager.Instance.GetCurrentCampaignModeTable().StageType == Data.eStageType.Boss)
        {
            IsBossStage = true;
        }

        /// 선수필승용 차량 생성
        yield return StartCoroutine(SetPlayerCar(iLocalPlayerLine));
        yield return new WaitForSeconds(0.2f);

        if (cCarGroupTable != null)
        {
            int Index = 0;

            for (int i = 0; i < Constants.MaxPlayer; ++i)
            {
                ++Index;
                if (Index > cCarGroupTable.AICarCount)
                {
                    break; //  필요한 AI인원을 채우면 그만.
                }

                if (iLocalPlayerLine.Equals(i))
                {
                    continue;   // 마지막 라인엔 나의 차가 온다.
                }

                bool IsBoss = IsBossStage && Index.Equals(1);
                // During a replay, the joint ID recorded for that line is used instead of the
                // group table slot.
                int iCarJointTableID = ReplayMgr.Ins.IsReplayMode_ ? ReplayMgr.Ins.GetAiCarIndex(i) : GetCarPartsJointIndex(cCarGroupTable, Index);

                yield return StartCoroutine(SetAICar(cCarGroupTable, iCarJointTableID, i, IsBoss));
                yield return new WaitForSeconds(0.2f);
            }
        }
        yield return StartCoroutine(LoadModelsToInit());

        m_CarConList.Clear();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>

    /// 튜토리얼 전용 차량을 세팅한다.

    /// </summary>

    /// <param name="_mode"></param>

    /// <param name="iStage"></param>

    /// <returns></returns>

    public IEnumerator LoadTutorialCar(Data.ePlayType _mode, int iStageID)
    {
        m_CarConList.Clear();

        Data.RV3_AICarGroupTable cCarGroupTable = GetAICarGroupTable(iStageID);
        if (cCarGroupTable == null)
        {
            Debug.LogError("RV3_AICarGroupTable is null");
        }

        int iLocalPlayerLine = cCarGroupTable == null ? 0 : cCarGroupTable.AICarCount - 1;
        if (iLocalPlayerLine.Equals(0))
        {
            Debug.LogError("My Car Controller is Nothing In LoadTutorial()");
        }
		if (!ReplayMgr.Ins.IsReplayMode_) 
		{
            ReplayMgr.Ins.InitCarCount(iLocalPlayerLine);
        }

        if (cCarGroupTable != null)
        {
            int Index = 0;
            for (int i = 0; i < Constants.MaxPlayer; ++i)
            {
                ++Index;
                if (Index > cCarGroupTable.AICarCount)
                {
                    break; //  필요한 AI인원을 채우면 그만.
                }

                bool IsLocalPlayer = false;
                if (iLocalPlayerLine.Equals(i))
                {
                    IsLocalPlayer = true;
                }

                // Slot Index and line i stay in step because nothing is skipped in this loop.
                int iCarJointTableID = ReplayMgr.Ins.IsReplayMode_ ? ReplayMgr.Ins.GetAiCarIndex(i) : GetCarPartsJointIndex(cCarGroupTable, Index);
                yield return StartCoroutine(SetAICar(cCarGroupTable, iCarJointTableID, i, false, IsLocalPlayer));

                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return StartCoroutine(LoadModelsToInit());

        m_CarConList.Clear();

        yield return new WaitForEndOfFrame();
    }


    /// <summary>

    /// 차량을 생성한다.

    /// </summary>

    /// <returns></returns>

    public IEnumerator LoadGPCar()
    {
        m_CarConList.Clear();

        // The AI group comes from the IGP info in IGP mode and from the WGP info in every other
        // mode.
        int iCarGroupID = (GameManager.Instance.CurrentGameMode == eGameMode.IGP ? GPMgr.Instance.IGPInfo_ : GPMgr.Instance.WGPInfo_).AICarGroupID;
        Data.RV3_AICarGroupTable cCarGroupTable = Data.DataManager.GetRV3_AICarGroupTable(iCarGroupID);
        Debug.Log("iCarGroupID: " + iCarGroupID + ", AICarCount: " + (cCarGroupTable == null ? 0 : cCarGroupTable.AICarCount));

        int iLocalPlayerLine = cCarGroupTable == null ? 0 : cCarGroupTable.AICarCount; // 마지막 경로에 나의 차가 온다.
		if (!ReplayMgr.Ins.IsReplayMode_) 
		{
            ReplayMgr.Ins.InitCarCount(iLocalPlayerLine);
        }

        /// 선수필승용 차량 생성
        yield return StartCoroutine(SetPlayerCar(iLocalPlayerLine));
        yield return new WaitForSeconds(0.1f);

        if (cCarGroupTable != null)
        {
            int Index = 0;
            for (int i = 0; i < Constants.MaxPlayer; ++i)
            {
                ++Index;
                if (Index > cCarGroupTable.AICarCount)
                {
                    break; //  필요한 AI인원을 채우면 그만.
                }

                bool IsLocalPlayer = false;
                if (iLocalPlayerLine.Equals(i))
                {
                    IsLocalPlayer = true;
                }

                int iCarJointTableID = ReplayMgr.Ins.IsReplayMode_ ? ReplayMgr.Ins.GetAiCarIndex(i) : GetCarPartsJointIndex(cCarGroupTable, Index);
                yield return StartCoroutine(SetAICar(cCarGroupTable, iCarJointTableID, i, false, IsLocalPlayer));
                yield return new WaitForSeconds(0.1f);
            }
        }

        yield return StartCoroutine(LoadModelsToInit());
        m_CarConList.Clear();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>

    /// 스테이지 별 차량그룹 테이블에서 차량정보를 받아온다.

    /// </summary>

    /// <param name="iStageID"></param>

    /// <returns></returns>

    Data.RV3_AICarGroupTable GetAICarGroupTable(int iStageID)
    {
        Data.RV3_AICarGroupTable cCarGroupTable = null;
        // The stage's campaign table names the AI group. An ID of 0 or below means no group, and
        // callers then treat the result as null.
        int iCarGroupTableID = Data.DataManager.GetRV3_CampaignModeTable(iStageID).AICarGroupSetting;

        if (iCarGroupTableID > 0)
        {
            cCarGroupTable = Data.DataManager.GetRV3_AICarGroupTable(iCarGroupTableID);
        }

        return cCarGroupTable;
    }

	/// <summary>

	/// 초기 스테이지의 차량수를 가져온다.

	/// </summary>

	/// <returns>The car count in stage.</returns>

	public int GetCarCountInStage(int iStageID)
	{
		int iCount = 0;
		Data.RV3_AICarGroupTable cCarGroupTable = GetAICarGroupTable(iStageID);
		if (cCarGroupTable != null)
		{
			// Counts the AI cars plus the player, capped at MaxPlayer. Example: AICarCount 3 gives
			// 4, and any count of MaxPlayer - 1 or more gives MaxPlayer, matching LoadCar's cap.
			iCount = cCarGroupTable.AICarCount >= Constants.MaxPlayer ? Constants.MaxPlayer : cCarGroupTable.AICarCount + 1; // 마지막 경로에 나의 차가 온다.
		}

		return iCount;
	}

    /// <summary>

    /// 차량 생성( 선수필승용 ) 

    /// </summary>

    /// <param name="cCarGroupTable"></param>

    /// <param name="iLine"></param>

    /// <returns></returns>

    IEnumerator SetPlayerCar(int iLine, CarParts cCarPart = null, bool isMulti = false)
    {
        // The car data comes from one of three sources: recorded replay data for this line, the
        // user's selected car when no parts are given, or multiplayer parts resolved through the
        // joint, body and decal tables. Any missing table ends the coroutine without creating a
        // car.
        CarTableData cCarTableData = null;
        string strCarBodyName;
        Data.eBodyType eCarBodyType;

        if (ReplayMgr.Ins.IsReplayMode_)
        {
            cCarTableData = ReplayMgr.Ins.GetCarData(iLine);
            strCarBodyName = cCarTableData.DecalGroupTable.Prefab;
            eCarBodyType = cCarTableData.BodyTable.BodyType;
        }
        else if (cCarPart == null)
        {
            strCarBodyName = GameManager.Instance.UserData.SelectedCarBodyPrefabName;
            eCarBodyType = GameManager.Instance.UserData.SelectedCarTableData.BodyTable.BodyType;
        }
        else
        {
            Data.RV3_CarJointTable cCarJointTable = Data.DataManager.GetRV3_CarJointTable(cCarPart.jointid);
            if (cCarJointTable == null)
                yield break;

            Data.RV3_CarBodyTable cCarBodyTable = Data.DataManager.GetRV3_CarBodyTable(cCarJointTable.BodyID);
            if (cCarBodyTable == null)
                yield break;

            Data.RV3_CarDecalGroupTable cCarDecalGroupTable = Data.DataManager.GetRV3_CarDecalGroupTable(cCarBodyTable.DecalGroup);
            if (cCarDecalGroupTable == null)
                yield break;

            if (cCarTableData == null)
            {
                cCarTableData = new CarTableData(cCarPart);
            }
            strCarBodyName = cCarDecalGroupTable.Prefab;
            eCarBodyType = cCarTableData.BodyTable.BodyType;
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // 차량 생성        
        GameObject goCar = ResourceManager.Instance.GetCarBody(strCarBodyName);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        if (goCar == null)
            yield break;

        Transform trCar = goCar.transform;
        // Parenting to the start-line transform and resetting the local transform places the car
        // exactly on that line's marker.
        trCar.parent = MapManager.Instance.GetStartLineTrans(iLine);
        trCar.localPosition = Values.vector3Zero_;
        trCar.localRotation = Values.rotateZero_;
        trCar.localScale = Values.vector3One_;

        CarController cCarController = goCar.GetComponent<CarController>();
        if (cCarController == null)
            yield break;

        // Outside multiplayer, the spawned car is always the local player. In multiplayer, it is
        // local only when that user's uuid matches this user's UUID.
        if (!isMulti)
        {
            cCarController.SetScript(CarInfo.Control.LocalPlayer);
            localPlayerCarController_ = cCarController;

            PlayerManager.Instance.SetLocalPlayer(goCar);

			MapManager.Instance.LocalPlayerStartLine = iLine;
        }
        else
        {
            if (MultiMgr.Instance.UserList[iLine].uuid.Equals(GameManager.Instance.UserData.UUID))
            {
                cCarController.SetScript(CarInfo.Control.LocalPlayer);
                localPlayerCarController_ = cCarController;
                PlayerManager.Instance.SetLocalPlayer(goCar);

				MapManager.Instance.LocalPlayerStartLine = iLine;
            }
            else
            {
                cCarController.SetScript(CarInfo.Control.Player);

                // Remote cars get a MultiControl component, which is stored on the matching user
                // entry so that user's input can drive the car.
                MultiMgr.Instance.UserList[iLine].InputControl = goCar.AddComponent<MultiControl>();
            }

            cCarController.AccelFactor = 1.0f;
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // Thirteen item slots, filled from the three group levels by SetRaceItemLevel.
        int[] l_MyRaceItemLevel = new int[13];
        if (!isMulti)
        {
			SetRaceItemLevel(GameManager.Instance.UserData.RaceItemGroupLevel, ref l_MyRaceItemLevel);
        }
        else
        {
			SetRaceItemLevel(MultiMgr.Instance.UserList[iLine].RaceItemGroupLevel, ref l_MyRaceItemLevel);
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // A replay reuses the recorded car data and does not register a new ReplaySet. Live cars
        // record their data under their line: the local single-player car is flagged true with
        // joint 0, and multiplayer cars are flagged false with their joint ID.
        if (ReplayMgr.Ins.IsReplayMode_)
            cCarController.SetData(cCarTableData, l_MyRaceItemLevel);
        else
        {
            ReplaySet _replaySet = null;
            if (!isMulti)
            {
                cCarController.SetData(GameManager.Instance.UserData.SelectedCarTableData, l_MyRaceItemLevel);
                _replaySet = new ReplaySet(GameManager.Instance.UserData.SelectedCarTableData, true, 0);
            }
            else
            {
                cCarController.SetData(cCarTableData, l_MyRaceItemLevel);
                _replaySet = new ReplaySet(cCarTableData, false, cCarPart.jointid);
            }

            cCarController.replaySet_ = _replaySet;
            ReplayMgr.Ins.SetCarInfo(_replaySet, iLine);
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        Data.RV3_AICarSettingTable cCarSettingTable;
        // The setting table ID is chosen by body type, using the fields declared at the top of the
        // class.
        switch (eCarBodyType)
        {
            case Data.eBodyType.Onroad:
                cCarSettingTable = Data.DataManager.GetRV3_AICarSettingTable(myOnroadAI);
                break;

            case Data.eBodyType.Buggy:
                cCarSettingTable = Data.DataManager.GetRV3_AICarSettingTable(myBuggyAI);
                break;

            default:
                cCarSettingTable = Data.DataManager.GetRV3_AICarSettingTable(myMonsterAI);
                break;
        }

        // GetComponentInChildren returns null if the prefab has no AICollision, so every car
        // prefab is expected to contain one.
        AICollision aiCollision = goCar.GetComponentInChildren<AICollision>();
        aiCollision.Setting(cCarSettingTable);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        cCarController.SetCarSetting(cCarSettingTable);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        if (!GameManager.Instance.IsGameQuality(eGameQuality.HIGH))
        {
            // Reading renderer.material creates a per-renderer material instance, so the shader
            // swap affects only this car.
            MeshRenderer[] mr = goCar.GetComponentsInChildren<MeshRenderer>();
            for (int _subIdx = 0; _subIdx < mr.Length; _subIdx++)
            {
                if (mr[_subIdx].material.shader.name.Equals("Custom/Test4")) // gPackageColor_Skin_Test4 shader변경
                    mr[_subIdx].material.shader = LowCarShader;
            }
        }
        // Only fully set-up cars reach this point. carList_ is used by ReleaseCar and m_CarConList
        // by LoadModelsToInit.
        carList_.Add(goCar);
        m_CarConList.Add(cCarController);

        // 리스트 추가
        PlayerManager.Instance.Add(goCar);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();
    }

    /// <summary>

    /// 차량 생성( AI ) 

    /// </summary>

    /// <param name="cCarGroupTable"></param>

    /// <param name="iLine"></param>

    /// <returns></returns>

    IEnumerator SetAICar(Data.RV3_AICarGroupTable cCarGroupTable, int iJointTableID, int iLine, bool isBoss = false, bool isPlayer = false)
    {
        // AIInfo.Set receives the 1-based number, while the start line stays 0-based.
        int iIndex = iLine + 1; // AI 번호 (1~3), 라인 (0~3)

        Data.RV3_AICarSettingTable cCarSettingTable = null;
        if (cCarGroupTable == null)
        {
            cCarSettingTable = Data.DataManager.GetRV3_AICarSettingTable(myOnroadAI);
        }

        Data.RV3_CarJointTable cCarJointTable = Data.DataManager.GetRV3_CarJointTable(iJointTableID);
        if (cCarJointTable == null)
            yield break;

        Data.RV3_CarBodyTable cCarBodyTable = Data.DataManager.GetRV3_CarBodyTable(cCarJointTable.BodyID);
        if (cCarBodyTable == null)
            yield break;

        Data.RV3_CarDecalGroupTable cCarDecalGroupTable = Data.DataManager.GetRV3_CarDecalGroupTable(cCarBodyTable.DecalGroup);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // 차량 생성
        GameObject goCar = ResourceManager.Instance.GetCarBody(cCarDecalGroupTable.Prefab);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        if (goCar == null)
            yield break;

        Transform trCar = goCar.transform;

        // With a group table, Set receives the AI number and the level array by ref. Without one,
        // every item level stays 0.
        AIInfo aiInfo = goCar.AddComponent<AIInfo>();
        int[] RaceItemLevel = new int[13];
        if (cCarGroupTable != null)
        {
            aiInfo.Set(cCarGroupTable, iIndex, ref RaceItemLevel);
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        trCar.parent = MapManager.Instance.GetStartLineTrans(iLine);
        trCar.localPosition = Values.vector3Zero_;
        trCar.localRotation = Values.rotateZero_;
        trCar.localScale = Values.vector3One_;

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        CarController cCarController = goCar.GetComponent<CarController>();
        if (cCarController == null)
            yield break;

        // Tutorial and GP loads can mark an AI-table car as the local player. Such a car is never
        // flagged as a boss.
        if (isPlayer)
        {
            cCarController.SetScript(CarInfo.Control.LocalPlayer); // 제어타입 플레이어
            localPlayerCarController_ = cCarController;
        }
        else
        {
            cCarController.SetScript(CarInfo.Control.AI); // 제어타입 AI
            cCarController.IsBoss = isBoss;
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // The car data is built from the line and joint table rather than from user data.
        CarTableData cCarTableData = new CarTableData(iLine, cCarJointTable);
        cCarController.SetData(cCarTableData, RaceItemLevel);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // A replay already holds this line's data, so it is not recorded again.
        if (!ReplayMgr.Ins.IsReplayMode_)
        {
            ReplaySet _replayAISet = new ReplaySet(cCarTableData, false, iJointTableID);
            cCarController.replaySet_ = _replayAISet;
            ReplayMgr.Ins.SetCarInfo(_replayAISet, iLine);
        }

        cCarController.SetCarSetting(aiInfo.CarSetting);

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        // The collision flag is forced on while AICollision.Setting runs, and its previous value
        // is put back right after.
        bool isAiCollisionEnable = cCarController.IsAiCollistionEnable;
        if (isAiCollisionEnable == false)
            cCarController.IsAiCollistionEnable = true;

        AICollision aiCollision = goCar.GetComponentInChildren<AICollision>();
        aiCollision.Setting(aiInfo.CarSetting);
        cCarController.IsAiCollistionEnable = isAiCollisionEnable;

        // Wait Physics Update
        yield return new WaitForFixedUpdate();

        if (!GameManager.Instance.IsGameQuality(eGameQuality.HIGH))
        {
            MeshRenderer[] mr = goCar.GetComponentsInChildren<MeshRenderer>();
            for (int _subIdx = 0; _subIdx < mr.Length; _subIdx++)
            {
                if (mr[_subIdx].material.shader.name.Equals("Custom/Test4")) // gPackageColor_Skin_Test4 shader변경
                    mr[_subIdx].material.shader = LowCarShader;
            }
        }

        m_CarConList.Add(cCarController);

        carList_.Add(goCar);

        // 리스트 추가
        PlayerManager.Instance.Add(goCar);

        // Registers the local player only after the car has been added to PlayerManager's list.
        if (isPlayer)
        {
            PlayerManager.Instance.SetLocalPlayer(goCar);
            MapManager.Instance.LocalPlayerStartLine = iLine;
        }

        // Wait Physics Update
        yield return new WaitForFixedUpdate();
    }

    IEnumerator LoadModelsToInit()
    {
        // A race mode of None counts as not racing; both the readiness check and the model
        // initialisation receive this flag.
        bool IsRace = !(GameManager.Instance.CurrentRaceMode == Data.ePlayType.None);

        /// 로딩이 끝난 차량부터 모델 초기화
        while (!m_CarConList.Count.Equals(0))
        {
            for (int i = 0; i < m_CarConList.Count; ++i)
            {
                if (m_CarConList[i].IsDataLoadFinished(IsRace))
                {
                    m_CarConList[i].LoadModelsToInit(IsRace);
                    m_CarConList.RemoveAt(i);
                    break;
                }
            }

            yield return new WaitForFixedUpdate();
        }

        m_CarConList.Clear();
    }

    /// <summary>

    /// CarGroup에 세팅된 차량정보를 가져온다.

    /// </summary>

    /// <param name="v_AICarGroupTable"></param>

    /// <param name="v_Slot"></param>

    /// <returns></returns>

    int GetCarPartsJointIndex(Data.RV3_AICarGroupTable v_AICarGroupTable, int v_Slot)
    {
        // Slots 1 to 9 map to the group table's joint fields; any other slot gives joint ID 0.
        switch (v_Slot)
        {
            case 1: return v_AICarGroupTable.AICarPartsJoint1;
            case 2: return v_AICarGroupTable.AICarPartsJoint2;
            case 3: return v_AICarGroupTable.AICarPartsJoint3;
            case 4: return v_AICarGroupTable.AICarPartsJoint4;
            case 5: return v_AICarGroupTable.AICarPartsJoint5;
            case 6: return v_AICarGroupTable.AICarPartsJoint6;
            case 7: return v_AICarGroupTable.AICarPartsJoint7;
            case 8: return v_AICarGroupTable.AICarPartsJoint8;
            case 9: return v_AICarGroupTable.AICarPartsJoint9;
            default: return 0;
        }
    }

    #endregion SetPlayerCarFunction

    /// <summary>

    /// 기존 차량 제거

    /// </summary>

    public void ReleaseCar()
    {
        // Every spawned body goes back to ResourceManager. Afterwards, IsLocalPlayer returns false
        // and IsViewAtLocalPlayer returns true until new cars are spawned.
        for (int i = 0; i < carList_.Count; ++i)
        {
            ResourceManager.Instance.ReleaseCarBody(carList_[i]);
        }

        localPlayerCarController_ = null;
        carList_.Clear();
    }

	/// <summary>

	/// 메인에 있는 내 차 아이템 정보를 변경한다.

	/// </summary>

	/// <param name="Group"></param>

	/// <param name="Levels"></param>

	public void SetRaceItemLevel(int[] Group, ref int[] Levels)
	{
		// Group needs at least three entries, and Levels must be long enough for the largest item
		// index. Group[0] sets the first three items and Group[1] the next three.
		int groupLevel = Group[0];
		Levels[(int)eCarRaceItem.고출력] = groupLevel;
		Levels[(int) eCarRaceItem.가속놀이]		= groupLevel;
		Levels[(int) eCarRaceItem.전복방지]		= groupLevel;


		groupLevel = Group[1];
		Levels[(int) eCarRaceItem.핸들링]		= groupLevel;
		Levels[(int) eCarRaceItem.핸들러] 		= groupLevel;
		Levels[(int) eCarRaceItem.바디]			= groupLevel;

		groupLevel = Group[2];
		Levels[(int) eCarRaceItem.충격방지춤]	= groupLevel;
		Levels[(int) eCarRaceItem.클러치]		= groupLevel;
		Levels[(int) eCarRaceItem.연료]			= groupLevel;

		// groupLevel is not reassigned here, so these two items also take Group[2], which gives
		// the third group five items.
		Levels[(int) eCarRaceItem.강인함]		= groupLevel;
		Levels[(int) eCarRaceItem.서스펜션]		= groupLevel;
	}
}
