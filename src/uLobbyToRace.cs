/*
 * Drives the loading screen shown between the lobby and a race. OnOpen stores the incoming
 * LobbyToRaceValue in a static field, shows the panel matching its loading type, prepares the bar
 * and tooltip, and then starts Init_Coroutine. That coroutine reads the track table and copies the
 * stage and mode settings into GameManager. It then loads terrain and cars, picks the race BGM and
 * raises the bar step by step to 100%. It finishes by opening either the camera scene UI or the
 * stage UI once the main UI lock is released.
 */
#region Header
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Revolt3;
using static Revolt3.Constants;
using Revolt3.Effect;
using MyData.Data;
using UISystem;
#endregion

//===========================================================================//

public class uLobbyToRace : MainUIBase
{
    #region Define
    /// <summary>
    /// Max follows Multi, so it equals 2 and sizes the default goLoadingType array.
    /// </summary>
    public enum eTYPE
    {
        Base    = 0,
        Multi   = 1,                //対戦型ローディング
        Max,
    };
    #endregion

    #region Variable
    /// <summary>
    /// Set to null after its first play, so a later Init_Coroutine run on the same instance skips
    /// this BGM.
    /// </summary>
    [SerializeField] AudioClip acBGM;

    [SerializeField] private uLoadingBG loadingBG_;
    //ToolTip
    [SerializeField] private uToolTip tooltip_;
    //LoadingBar
    [SerializeField] private uLoadingBar bar_;
    
    //ロードタイプ別に見せるゲームオブジェクト
    public GameObject[] goLoadingType = new GameObject[(int)eTYPE.Max];
    
    /// <summary>
    /// Static and assigned in OnOpen before Init_Coroutine starts, so the coroutine depends on
    /// OnOpen having run first.
    /// </summary>
    public static LobbyToRaceValue value_ = null;

    #endregion
    public uLobbyToRace()
    {
    }
    //------------------------------------------------------------------//
    #region OverrideFunc
public override eMainUI GetUIType(){
	return eMainUI.MU_LOBBY_TO_RACE;
}
public override IEnumerator OnOpen(UIValueBase _value)
{
    value_ = (LobbyToRaceValue)_value;


    // Only the element whose index equals the cast LoadingType is shown; for Multi (1),
    // goLoadingType[1] turns on and goLoadingType[0] turns off. A LoadingType outside the array's
    // range hides every element.
    for (int elem = 0; elem < goLoadingType.Length; ++elem)
    {
        if (elem.Equals((int)value_.LoadingType))
        {
            goLoadingType[elem].SetActive(true);
        }
        else
        {
            goLoadingType[elem].SetActive(false);
        }
    }
    bar_.Init(eLoadingBarType.LOAD);

    tooltip_.PlayToolTip();
    // OnOpen yields a single frame and returns, while loading continues in this separate
    // coroutine.
    StartCoroutine(Init_Coroutine());
    yield return null;
}
    #endregion
    //------------------------------------------------------------------//
    #region PrivateFunc
    IEnumerator Init_Coroutine()
    {
        int trackId = value_.trackID_;
        // This track row supplies TrackType for the background, and MapName for the light and the
        // BGM choice.
        MyData.Data.RV3_TrackTable l_TrackTable = DataManager.GetRV3_TrackTable (trackId);
        loadingBG_.Set(l_TrackTable.TrackType);


        if (acBGM != null)
        {
            SoundMgr.Instance.SetBgm(acBGM, false);
            //データを破棄しておく
            acBGM = null;

            SoundMgr.Instance.PlayBgm(false);
        }
        // bar start
        bar_.SetPercent(0.05f);

        yield return new WaitForSeconds(0.1f);

        //Lobbyを非表示
        LobbyManager.Instance.SetActiveLobbyObj(false);

        yield return new WaitForSeconds(0.1f);

        //その他
        GlobalWeight_REAL.Init();
        GameManager.SetRaceTable();

        //ここでスキッドマークのエフェクトの初期化をしておく。
        SkidMarkMgr.Instance.Init();

        //途中で入れ替わる可能性があるので、セットし直し
        //所属しているチャプターのナンバーも必要なので
        GameManager.Instance.CurrentStageID       = value_.stageID_;
        GameManager.Instance.CurrentChapterNum    = value_.chapterNum_;
        GameManager.Instance.CurrentStageNum      = value_.stageNum_;
        GameManager.Instance.TutorialRace         = false;
        // Later steps, such as the WGP check before opening the next UI, read the mode from
        // GameManager rather than from value_.
        GameManager.Instance.CurrentGameMode      = value_.GameMode_;
        GameManager.Instance.CurrentRaceMode      = value_.raceMode_;

        // チャレンジリミットレース用の設定
        GameManager.Instance.CurrentLimitGroupID = value_.LimitGroupID;
        GameManager.Instance.CurrentLimitGroupSlot = value_.LimitGroupSlot;

        //change bgm
        MyData.Data.eMapNameType l_MapType = l_TrackTable.MapName;



        // Light
		eLightType lightType = (eLightType)System.Enum.Parse( typeof(eLightType), Values.MakeString( "LT_", l_TrackTable.MapName.ToString() ) );
        // The light name is "LT_" plus the map name, so MapName Mountain parses as "LT_Mountain";
        // Enum.Parse throws if eLightType has no member by that name.
        LightManager.Intance.ChangeLight(lightType );
		

        // bar 15%
        bar_.SetPercent(0.15f);

        yield return new WaitForSeconds(0.1f);

        // bar 50%
        bar_.SetPercent(0.5f);


        // The bar stays at 50% for as long as the terrain takes to load.
        yield return StartCoroutine(MapManager.Instance.LoadTerrain(trackId, value_.raceMode_, value_.GameMode_, value_.stageID_, false ));

        yield return new WaitForEndOfFrame();

        // bar 90%
        bar_.SetPercent(0.9f);

        // Campaign and Limit pass the stage ID that was just copied from value_; modes not listed
        // here load no cars.
        switch ( value_.GameMode_ )
        {
        case eGameMode.CAMPAIGN:
        case eGameMode.LIMIT:
            yield return StartCoroutine(CarManager.Instance.LoadCar(value_.raceMode_, GameManager.Instance.CurrentStageID ));
            break;

        case eGameMode.MULTIPLAY:
            yield return StartCoroutine( CarManager.Instance.LoadMultiCar());
            break;

        case eGameMode.IGP:
        case eGameMode.WGP:
            yield return StartCoroutine(CarManager.Instance.LoadGPCar());
            break;
        }

        yield return new WaitForEndOfFrame();

        bar_.SetPercent(0.95f);

        yield return new WaitForEndOfFrame();

        //------------------------------------------------//
        // bgm
        if (value_.GameMode_ == eGameMode.CAMPAIGN && ((GameManager.Instance.GetCurrentCampaignModeTable().StageType == MyData.Data.eStageType.Boss) == false) )
        {
            // For non-boss campaign stages, these four maps get BGM_Boss and every other map gets
            // BGM_Normal.
            switch (l_MapType)
            {
                case eMapNameType.TownAlley:
                case eMapNameType.TownAlleySunset:
                case eMapNameType.Mart:
                case eMapNameType.Mountain:
                    SoundMgr.Instance.SetBgm( ResourceManager.Instance.LoadBGM("BGM_Boss") , false);
                    break;

                default:
                SoundMgr.Instance.SetBgm( ResourceManager.Instance.LoadBGM("BGM_Normal") , false);
                break;
            }
        }
        else
        {
            // Used for every other mode and for boss stages. The integer Range excludes its upper
            // bound, so 0, 1 or 2 picks one of three tracks with equal chance.
            switch(UnityEngine.Random.Range(0, 3))
            {
			case 0:
			    SoundMgr.Instance.SetBgm (ResourceManager.Instance.LoadBGM ("BGM_Normal"), false);
			    break;

			case 1:
			    SoundMgr.Instance.SetBgm (ResourceManager.Instance.LoadBGM ("BGM_Boss"), false);
			    break;

			default:
			    SoundMgr.Instance.SetBgm (ResourceManager.Instance.LoadBGM ("InGame"), false);
			    break;
			}
		}
   
        // bar 97%
        bar_.SetPercent(0.97f);
       
        yield return new WaitForEndOfFrame();
        // bar 100%
        bar_.SetPercent(1.0f);

        yield return new WaitForEndOfFrame();


        //------------------------------------------------//

        // wait
        while (UIManager.Instance.IsMainUILock)
        {
            // Polls once per fixed update until the main UI lock clears, so the next main UI is
            // not opened while the lock is held.
            yield return new WaitForFixedUpdate();
        }
        
        // Loaded Destory
        BundleMgr.UnloadAssetBundleAll();
        // Asset bundles are unloaded only after both terrain and cars have finished loading.
        yield return new WaitForSeconds(0.1f);

        //レース前のランドスケープを試みる。
        //特定のマップにランドスケープカメラを設けているのでその部分のみ
        if( !GameManager.Instance.CurrentGameMode.Equals(eGameMode.WGP) && MapManager.Instance.GetCamShape != null )
        {
            // The landscape camera scene opens only outside WGP and only when the map provides a
            // camera shape; otherwise the stage UI opens directly.
            UIManager.Instance.OpenMainUI(eMainUI.MU_CAMERA_SCENE);
        }
        else
        {
            UIManager.Instance.OpenMainUI(eMainUI.MU_STAGE);
        }                 
    }
    #endregion
}
