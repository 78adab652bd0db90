/*
 * Shows one chapter card in the chapter-select scroller: the chapter number, its name, its stage
 * progress and one button per stage. SetChapterID refreshes all of these for a new chapter ID. It
 * switches the card to its closed look when the ID is past the campaign's chapter count. The
 * progress label compares the ID with the player's progress chapter.
 */
using UnityEngine;

using static Revolt3.Constants;
using MyData.Data;

namespace UISystem
{
	public class uChapter : MonoBehaviour
	{
        [SerializeField]
        UILabel          label_ChapterID_;          // 챕터 번호.
        [SerializeField]
        UILabel          label_ChapterName_;        // 챕터 이름.
        [SerializeField]
        UILabel          label_ProgressCount_;      // 스테이지 진척도.
        [SerializeField]
        ChapterSelect.uStageItem[] stageBtnArray_;

        [SerializeField]
        GameObject objOpen_;    // 열려있을때 표현 오브젝트.
        [SerializeField]
        GameObject objClose_;   // 닫혀있을때 표현 오브젝트.

        /// <summary>
        /// Read by the chapter-select popup to find which card shows which chapter.
        /// </summary>
        public int Index_;

        public void SetChapterID(int _chapterID)
        {
            // Passing the current ID again returns without redrawing the card.
            if(Index_ == _chapterID)    return;

            Index_ = _chapterID;

            // An ID past the chapter count, such as the scroller's extra last slot, shows only the
            // closed object and skips the labels and buttons.
            if(Index_ > GlobalWeight_INT.CampaignChapterCount)
            {
                CloseChapter(true);
                return;
            }
            else
            {
                CloseChapter(false);
            }

            label_ChapterID_.text    = _chapterID.ToString();

            RV3_StringEnumTable data = DataManager.GetRV3_StringEnumTable(Values.MakeString("Chapter", _chapterID.ToString()));
            label_ChapterName_.text = data.Desc;

            // With the player on chapter 3, stage 4: chapter 2 shows StageCount/StageCount,
            // chapter 4 shows 0/StageCount, and chapter 3 shows 4/StageCount.
            if(Revolt3.GameManager.Instance.UserData.ProgressChapterNum > _chapterID)
            {
                label_ProgressCount_.text = Values.MakeString(GlobalWeight_INT.StageCount.ToString(), "/", GlobalWeight_INT.StageCount.ToString());
            }
            else if(Revolt3.GameManager.Instance.UserData.ProgressChapterNum < _chapterID)
            {
                label_ProgressCount_.text = Values.MakeString("0/", GlobalWeight_INT.StageCount.ToString());
            }
            else
            {
                label_ProgressCount_.text = Values.MakeString(Revolt3.GameManager.Instance.UserData.ProgressStageNum.ToString(), "/" + GlobalWeight_INT.StageCount.ToString());
            }

            // Stage numbers are one-based, so button i gets stage i+1.
            for(int i = 0; i < stageBtnArray_.Length; ++i)
            {
                stageBtnArray_[i].SetBtn(_chapterID, i+1);
            }
        }

        public void CloseChapter(bool _close)
        {
            objClose_.SetActive(_close);
            objOpen_.SetActive(!_close);
        }

        public void Release()
        {
        
        }
    }
}
