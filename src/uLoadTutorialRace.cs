/*
 * Shows the loading screen for the tutorial race. OnOpen displays the loading art matching the
 * value's loading type, starts the tooltip and bar, and hands off to Init_Coroutine. That
 * coroutine sets the music, hides the lobby, resets race tables and skid marks, stores the
 * tutorial race state in the game manager and sets the track's lighting. It then loads terrain and
 * cars while advancing the bar, waits for the UI lock to clear and unloads asset bundles. Finally
 * it opens the camera scene, or the stage screen when there is no camera shape, with both flagged
 * as tutorial.
 */
using UnityEngine;
using System.Collections;
using Revolt3;
using UISystem;

public class uLoadTutorialRace : MainUIBase
{
	/// <summary>
	/// Values index goLoadingType, and Max sizes the array.
	/// </summary>
	public enum eTYPE
	{
		Base = 0,
		Multi = 1,
		Max = 2,
	}

	LobbyToRaceValue value_;

	[SerializeField]
	AudioClip acBGM;
	[SerializeField]
	uToolTip toolTip_;
	[SerializeField]
	uLoadingBar bar_;

	public GameObject[] goLoadingType = new GameObject[(int)eTYPE.Max];

    public override eMainUI GetUIType() { return eMainUI.MU_LOAD_TUTORIAL_RACE; }
    
    public override IEnumerator OnOpen(UIValueBase _value)
    {
        // An open value of any other type throws InvalidCastException.
        value_ = (LobbyToRaceValue)_value;
		
		for(int i = 0; i < goLoadingType.Length; ++i)
		{
			if(i.Equals((int)value_.LoadingType))
			{
				goLoadingType[i].SetActive(true);
			}
			else
			{
				goLoadingType[i].SetActive(false);
			}
		}

        toolTip_.PlayToolTip();

        bar_.Init(eLoadingBarType.LOAD);
        
    	// The coroutine runs on its own; OnOpen itself finishes after one more step.
    	StartCoroutine(Init_Coroutine());
		
		yield return null;
	}
	
	IEnumerator Init_Coroutine()
	{
        if(acBGM != null)
        {
            SoundMgr.Instance.SetBgm(acBGM, false);
            acBGM = null;  
            
            SoundMgr.Instance.PlayBgm();
        }

	    // The normal track music is then handed to SetBgm, with no PlayBgm call after it.
	    SoundMgr.Instance.SetBgm(ResourceManager.Instance.LoadBGM("BGM_Normal"), false);
	
	    bar_.SetPercent(0.1f);
        yield return new WaitForSeconds(0.1f);
	
	    bar_.SetPercent(0.15f);
	    LobbyManager.Instance.SetActiveLobbyObj(false);
        yield return new WaitForSeconds(0.1f);

	    Revolt3.Constants.GlobalWeight_REAL.Init();

        GameManager.SetRaceTable();

        Revolt3.Effect.SkidMarkMgr.Instance.Init();

	    GameManager.Instance.CurrentStageID = value_.stageID_;
	    GameManager.Instance.CurrentChapterNum = 0;
	    GameManager.Instance.CurrentStageNum = 0;
	    GameManager.Instance.TutorialRace = true;

	    GameManager.Instance.CurrentGameMode = value_.GameMode_;
	    GameManager.Instance.CurrentRaceMode = value_.raceMode_;
	    
	    int mapTableID = value_.trackID_;
	    MyData.Data.RV3_TrackTable trackTable = MyData.Data.DataManager.GetRV3_TrackTable(mapTableID);
	    // The light type is found by name, "LT_" plus the track's map name; Enum.Parse throws
	    // ArgumentException if no such member exists.
	    eLightType lightType = (eLightType)System.Enum.Parse(typeof(eLightType), "LT_" + trackTable.MapName.ToString());
	    LightManager.Intance.ChangeLight(lightType);
		
	    bar_.SetPercent(0.2f);
	    yield return new WaitForSeconds(0.1f);

	    bar_.SetPercent(0.5f);
        yield return StartCoroutine(MapManager.Instance.LoadTerrain(mapTableID, value_.raceMode_, value_.GameMode_, value_.stageID_, true));
        yield return new WaitForEndOfFrame();
	    bar_.SetPercent(0.9f);
	    
	    // Other game modes load no cars here.
	    switch(value_.GameMode_)
	    {		    
	    case eGameMode.CAMPAIGN:
	    case eGameMode.LIMIT:
	        yield return StartCoroutine(CarManager.Instance.LoadTutorialCar(value_.raceMode_, GameManager.Instance.CurrentStageID));
	        break;
	    case eGameMode.MULTIPLAY:
	        yield return StartCoroutine(CarManager.Instance.LoadMultiCar());
	        break;
	    case eGameMode.WGP:
	        yield return StartCoroutine(CarManager.Instance.LoadGPCar());
	        break;
	    }

        yield return new WaitForEndOfFrame();
        bar_.SetPercent(1f);
        yield return new WaitForEndOfFrame();

        // Polls each fixed step until the main-UI lock clears, so the next main UI opens only once
        // that is allowed.
        while(UIManager.Instance.IsMainUILock)
        {
            yield return new WaitForFixedUpdate();
        }

		Revolt3.BundleMgr.UnloadAssetBundleAll();
	    yield return new WaitForSeconds(0.1f);

		// Tracks with a camera shape get the fly-through first; either way the next screen gets
		// isTutorial_ true.
		if (MapManager.Instance.GetCamShape != null)
		{
		    UICameraSceneValue value = new UICameraSceneValue();
		    value.isTutorial_ = true;
		    UIManager.Instance.OpenMainUI(eMainUI.MU_CAMERA_SCENE,value);
		}
		else
		{
		    UIStageValue value = new UIStageValue();
		    value.isTutorial_ = true;
		    UIManager.Instance.OpenMainUI(eMainUI.MU_STAGE, value);
		}
	}

}
