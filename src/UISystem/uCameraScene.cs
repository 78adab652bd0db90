/*
 * Runs the pre-race fly-through. On opening it fills in the mission panel for campaign and limit
 * races, readies and restarts the race, switches to the spline race camera and starts
 * BeginCameraScene. That coroutine plays each of the map's camera paths in turn, fading the blind
 * in after each path and starting its fade-out as the next path begins. EndCameraScene hides the
 * path objects and opens the stage UI with the same tutorial flag. It is reached either when the
 * paths are done or through SkipScene (also bound to the escape key), which first stops every
 * coroutine on this component.
 */
using UnityEngine;
using System.Collections;

namespace UISystem
{
    public class uCameraScene : MainUIBase
    {
	[SerializeField]
	GameObject objMissionInfo_;
	[SerializeField]
	UILabel labTitle_;
	[SerializeField]
	UILabel labMainMission_;
	[SerializeField]
	UILabel labSubMission_;

	bool m_IsTutorial;
	
        public override eMainUI GetUIType() { return eMainUI.MU_CAMERA_SCENE; }
		
        public override IEnumerator OnOpen(UIValueBase _value)
        {
	    if (_value != null)
	    {
		// An open value of any other type throws InvalidCastException. A null value leaves the
		// flag as the previous opening set it, or false on the first opening.
		m_IsTutorial = ((UICameraSceneValue)_value).isTutorial_;
	    }

	    // The mission panel appears only for non-tutorial campaign and limit races; every other
	    // case hides it.
	    if (m_IsTutorial == false &&
		(Revolt3.GameManager.Instance.CurrentGameMode == eGameMode.CAMPAIGN ||
		 Revolt3.GameManager.Instance.CurrentGameMode == eGameMode.LIMIT)
		)
	    {
		objMissionInfo_.SetActive(true);
		
		if (Revolt3.GameManager.Instance.CurrentGameMode == eGameMode.CAMPAIGN)
		{
		    labTitle_.text = string.Format(Revolt3.Constants.STR.Result_CampaignMode, Revolt3.GameManager.Instance.CurrentChapterNum, Revolt3.GameManager.Instance.CurrentStageNum);
		}
		else if (Revolt3.GameManager.Instance.CurrentGameMode == eGameMode.LIMIT)
		{
		    // The slot is shown one-based, so slot 0 appears as 1.
		    labTitle_.text = string.Format(Revolt3.Constants.STR.Result_LimitMode, Revolt3.GameManager.Instance.CurrentLimitGroupID, Revolt3.GameManager.Instance.CurrentLimitGroupSlot + 1);
		}
		
		// Both modes read their mission rows from the current campaign table. Clear types other
		// than Top3 and Boss leave the main-mission label unchanged.
		MyData.Data.RV3_CampaignModeTable campaignModeTable = Revolt3.GameManager.Instance.GetCurrentCampaignModeTable();
		if (campaignModeTable.StageClearBaseType == MyData.Data.eStageClearType.Top3)
		{
		    labMainMission_.text = "- " + Revolt3.Constants.STR.Mission_BossTop3;
		}
		else if (campaignModeTable.StageClearBaseType == MyData.Data.eStageClearType.Boss)
		{
		    labMainMission_.text = "- " + Revolt3.Constants.STR.Mission_BossWin;
		}
		
		// Each sub-mission becomes a line filled with its value. An unmapped type, which
		// GetMissionType returns as null, adds no line, so two mapped types give two lines and
		// none gives an empty label.
		string strMission = GetMissionType(campaignModeTable.StageClearSubType1);
		if (strMission != null)
		{
		    labSubMission_.text = "- " + string.Format(strMission, campaignModeTable.StageClearSubValue1);
		}
		else
		{
		    labSubMission_.text = string.Empty;
		}
		strMission = GetMissionType(campaignModeTable.StageClearSubType2);
		if (strMission != null)
		{
		    labSubMission_.text += "\n- " + string.Format(strMission, campaignModeTable.StageClearSubValue2);
		}
		else
		{
		    labSubMission_.text += string.Empty;
		}
	    }
	    else
	    {
		objMissionInfo_.SetActive(false);
	    }

	    // OnOpen is not an iterator, so this setup and the coroutine start happen as soon as it is
	    // called, before the base enumerator it returns is run.
	    Revolt3.GameManager.Instance.ReadyRace();
            Revolt3.GameManager.Instance.Restart();
            CameraManager.Instance.ChangeCamera(eCameraType.CT_RACE_SPLINE);
			
			
            StartCoroutine(BeginCameraScene());	

            return base.OnOpen(_value);
        }
		
	public override void OnKeyEscape()
	{
	    SkipScene();
	}

        IEnumerator BeginCameraScene()
        {
            int iCount = MapManager.Instance.GetCamPathCount();
			
            if (iCount.Equals(0))
            {
                yield break;
            }
			
		    // Records whether the previous path left the blind shown, so the blind can be lifted
		    // as the next path starts.
		    bool isFade = false;
            int pathIndex = 0;
            while (iCount > pathIndex)
            {

                // Null entries are skipped without touching the blind.
                MegaShape camPath = MapManager.Instance.GetCamPathMegaShape(pathIndex);
                if (camPath != null)
                {
		    // The fade-out is started but not awaited, so the next path begins under the fading
		    // blind. With two paths: path 0 plays and the blind fades in; path 1 starts while the
		    // blind fades out over one second; then the blind fades in again and stays shown for
		    // the stage screen.
		    if (isFade)
		    {
			// isFade가 true일때는 Fade가 사라지기 전이다.
			StartCoroutine(uBlind.Instance.Hide_Coroutine(1f));
			isFade = false;
		    }

		    camPath.gameObject.SetActive(true);
                    yield return StartCoroutine(CameraManager.Instance.CameraSceneBegin(camPath));
		    camPath.gameObject.SetActive(false);
		    
		    yield return StartCoroutine(uBlind.Instance.Show_Coroutine());
		    isFade = true;
                }

                ++pathIndex;
                yield return null;
            }
			
            EndCameraScene();
        }

        /// <summary>
        /// Reached from the end of the loop or from SkipScene; both lead to the stage UI carrying
        /// the tutorial flag.
        /// </summary>
        void EndCameraScene()
        {
            MapManager.Instance.SetActiveCamPathChild(false);
            
	    UIStageValue stageValue = new UIStageValue();
	    stageValue.isTutorial_ = m_IsTutorial;
            UIManager.Instance.OpenMainUI(eMainUI.MU_STAGE, stageValue);
        }

        public void SkipScene()
        {
            // The blind fades were started through this component's StartCoroutine, so this also
            // stops any fade midway and can leave the blind at a partial alpha. The camera scene
            // is then ended explicitly.
            StopAllCoroutines();
            CameraManager.Instance.CameraSceneEnd();
            EndCameraScene();
        }

	/// <summary>
	/// Maps a bonus-mission type to its format string. Any other type gives null, which OnOpen
	/// treats as no sub-mission.
	/// </summary>
	string GetMissionType(MyData.Data.eStageClearSubType type)
	{
	    if (type == MyData.Data.eStageClearSubType.PerfectRace)
	    {
		return Revolt3.Constants.STR.BonusMission_PerfectRace;
	    }
	    else if (type == MyData.Data.eStageClearSubType.NearMiss)
	    {
		return Revolt3.Constants.STR.BonusMission_NearMiss;
	    }
	    else if (type == MyData.Data.eStageClearSubType.NitroMaxUse)
	    {
		return Revolt3.Constants.STR.BonusMission_Nitro;
	    }
	    else if (type == MyData.Data.eStageClearSubType.Jump)
	    {
		return Revolt3.Constants.STR.BonusMission_Jump;
	    }
	    
	    return null;
	}
    }
}
