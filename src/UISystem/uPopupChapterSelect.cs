/*
 * Runs the chapter-select popup on a wrap-around scroller that reuses three chapter cards. On
 * opening it hooks the wrap and centering callbacks and stacks its panels above the parent panel.
 * LoadChapterPage then picks the start chapter from the player's last-played and progress
 * positions and sets the scroller's index range. Each reused card gets its chapter ID from
 * OnInitWrapContent. The centering callback records the centered chapter for the arrow buttons and
 * moves the scroll bar. A tutorial open value shows the tutorial stage item; a null value instead
 * checks for an unseen chapter scenario half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Revolt3;
using static Revolt3.Constants;
using MyData.Data;

namespace UISystem
{
    public class uPopupChapterSelect : SubUIBase
    {
        public class TutorialValue : UIValueBase
        {
            /// <summary>
            /// Defaults to true, so any TutorialValue passed in shows the tutorial unless the flag
            /// is cleared.
            /// </summary>
            public bool IsTutorial_ = true;
        }

        [SerializeField]
        UIPanel panelTutorial_;
        [SerializeField]
        UIPanel panelScroll_;
        [SerializeField]
        UIPanel panelArrow_;
        [SerializeField]
        UIScrollBar scrollBar_;

        [SerializeField]
        UIGrid grid_;
        [SerializeField]
        ChapterSelect.uStageItem tutorialItem_;
        [SerializeField]
        MyUICenterOnChild centerOn_;
        [SerializeField]
        UIWrapContent wrapContent_;
        [SerializeField]
        uChapter[] chapterList_ = new uChapter[3];

        /// <summary>
        /// Zero-based start chapter set by LoadChapterPage; it offsets the scroller's real indexes.
        /// </summary>
        int startIndex_ = -1;
        /// <summary>
        /// Chapter ID of the centered card; 0 until the first centering callback.
        /// </summary>
        int centerOnIndex_ = 0;

        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_CHAPTER_SELECT; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            wrapContent_.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitWrapContent);
            centerOn_.onCenter = new UICenterOnChild.OnCenterCallback(OnCenterCallback);

            // The scroll, arrow and tutorial panels sit 1, 2 and 3 above the nearest parent panel,
            // so the tutorial overlay draws on top.
            int depth = NGUITools.FindInParents<UIPanel>(gameObject).depth;
            panelScroll_.depth = depth + 1;
            panelArrow_.depth = depth + 2;
            panelTutorial_.depth = depth + 3;

            LoadChapterPage();

            if (_value != null)
            {
                // A non-null value of another type throws InvalidCastException here.
                TutorialValue tutorialValue = (TutorialValue)_value;
                if(tutorialValue != null && tutorialValue.IsTutorial_)
                {
                    tutorialItem_.SetBtn(1, 1);
                    panelTutorial_.cachedGameObject.SetActive(true);
                }
            }
            else
            {
                // Invoke by method name delays the scenario check by half a second.
                Invoke("OpenScenario", 0.5f);
            }

            return base.OnOpen(_value);
        }

        public override bool IsHideParentUI() { return true; }

        void LoadChapterPage()
        {
            int chapterIndex;

            int lastPlayChapter = GameManager.Instance.UserData.LastPlayChapterNum;
            int lastPlayStage = GameManager.Instance.UserData.LastPlayStageNum;

            int progreessChapter = GameManager.Instance.UserData.ProgressChapterNum;
            int progreessStage = GameManager.Instance.UserData.ProgressStageNum;

            // A progress chapter below 1 is treated as chapter 1.
            if (progreessChapter < 1) progreessChapter = 1;

            // With no last play, start at the progress chapter, moving on one chapter when its
            // last stage is done and a next chapter exists. For example, progress at chapter 2,
            // stage StageCount gives chapter 3.
            if (lastPlayChapter == 0) {                
                chapterIndex = progreessChapter;
                
                if(chapterIndex < GlobalWeight_INT.CampaignChapterCount && progreessStage == GlobalWeight_INT.StageCount)
                {
                    ++chapterIndex;
                }
            }
            else
            {
                chapterIndex = lastPlayChapter;
                
                // After a played final stage, move on only if that play was the progress point or
                // in an earlier chapter. For example, last play at chapter 2, stage StageCount
                // with progress at chapter 3 gives 3. Last play at chapter 2, stage StageCount
                // with progress at chapter 2, stage 5 keeps 2.
                if (chapterIndex < GlobalWeight_INT.CampaignChapterCount && lastPlayStage == GlobalWeight_INT.StageCount)
                {
                    if((lastPlayChapter == progreessChapter && lastPlayStage == progreessStage) || lastPlayChapter < progreessChapter)
                    {
                        ++chapterIndex;
                    }
                }
            }

            startIndex_ = chapterIndex - 1;

            // Real indexes then run from -startIndex_ to CampaignChapterCount - startIndex_, which
            // OnInitWrapContent turns into chapter IDs 1 to CampaignChapterCount + 1.
            wrapContent_.minIndex = 0 - startIndex_;
            wrapContent_.maxIndex = GlobalWeight_INT.CampaignChapterCount - startIndex_;
        }

        /// <summary>
        /// Chapter 1 puts the scroll bar at 0, the extra slot past the last chapter puts it at 1,
        /// and anything between puts it at 0.5.
        /// </summary>
        void OnCenterCallback(GameObject _object)
        {
            uChapter chapter = _object.GetComponent<uChapter>();

            centerOnIndex_ = chapter.Index_;

            if (centerOnIndex_ == 1)
            {
                scrollBar_.value = 0f;
            }
            else if(centerOnIndex_ == GlobalWeight_INT.CampaignChapterCount + 1)
            {
                scrollBar_.value = 1f;
            }
            else
            {
                scrollBar_.value = 0.5f;
            }
        }

        void OnInitWrapContent(GameObject _obj, int _wrapIndex, int _realIndex)
        {
            // Real index 0 is the start chapter. With startIndex_ 2, real index 0 gives chapter 3
            // and real index -2 gives chapter 1.
            _realIndex = _realIndex + startIndex_;
            chapterList_[_wrapIndex].SetChapterID(_realIndex + 1);
        }

        public override IEnumerator OnClose()
        {
            wrapContent_.enabled = false;
            return base.OnClose();
        }

		public void OnClick_Right()
        {
			ChangeItem(centerOnIndex_ +1);
        }

        public void OnClick_Left()
        {
			ChangeItem(centerOnIndex_ -1);
        }
		
		/// <summary>
		/// Only the pooled cards are searched, so a target ID that no card currently holds does
		/// nothing.
		/// </summary>
		void ChangeItem(int _index)
		{
			for (int i = 0; i < chapterList_.Length; ++i)
            {
                if (_index == chapterList_[i].Index_)
                {                    
                    centerOn_.CenterOn(chapterList_[i].transform);
                }
            }
		}
		
	    /// <summary>
	    /// Opens the chapter scenario for the player's progress position once. It is recorded as
	    /// seen before the scenario UI opens. Nothing happens if it was already seen or has no
	    /// table entry.
	    /// </summary>
	    void OpenScenario()
	    {
        	int chapterNum = Revolt3.GameManager.Instance.UserData.ProgressChapterNum;
         	int stageNum = Revolt3.GameManager.Instance.UserData.ProgressStageNum;
		    
		    eScenarioPosition type = eScenarioPosition.Chapter;
		        
		    bool progressed = Revolt3.GameManager.Instance.UserData.IsProgressedScenario(chapterNum, stageNum, type);
		    
		    if (!progressed)
		    {
		        RV3_ScenarioChapterTable data = DataManager.GetRV3_ScenarioChapterTable(chapterNum, stageNum, type);
		        
		        if (data != null)
		        {
		            Revolt3.GameManager.Instance.UserData.AddToProgressScenario(chapterNum, stageNum, type);
		            UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_CHAPTER, new ScenarioUIValue(data.ScenarioID, null));
		        }
		    }
	    }
    }
}
