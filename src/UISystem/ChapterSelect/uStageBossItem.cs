/*
 * Boss stage button. After the middle-boss setup, it forces the boss ring sprite at 70 by 70,
 * tints both rings by track type and loads the boss portrait.
 */
using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem.ChapterSelect
{
    public class uStageBossItem : uStageMiddleBossItem
    {
        [SerializeField]
        private MyUITexture texBossIcon_;

        public override void SetBtn(int _chapterNum, int _stageNum)
        {
            // Cleared before the base call so uStageItem skips the normal-stage icons.
            isNormalStage_ = false;

            base.SetBtn(_chapterNum, _stageNum);

            RV3_CampaignModeTable l_table = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(chapterNum_, stageNum_));
            RV3_TrackTable l_TrackTable = DataManager.GetRV3_TrackTable(l_table.TrackIDSpeed);
            // Replaces the ring sprite the middle-boss setup assigns for offroad tracks, so both
            // track types use the same boss ring.
            sprRing_Clear_.spriteName = sprRing_NotClear_.spriteName = "img_boss-ring-01";
            sprRing_Clear_.height = sprRing_NotClear_.height = 70;
            sprRing_Clear_.width = sprRing_NotClear_.width = 70;
            switch (l_TrackTable.TrackType)
            {
                case eTrackType.Onroad:
                    sprRing_Clear_.color = new Color(0.33f, 0.82f, 0.08f);
                    sprRing_NotClear_.color = new Color(0.33f, 0.82f, 0.08f);
                    break;
                case eTrackType.Offroad:
                    sprRing_Clear_.color = ColorRingOffRoad;
                    sprRing_NotClear_.color = ColorRingOffRoad;
                    break;
            }

            // Looks up the same campaign entry again, because the base call stored these chapter
            // and stage numbers.
            RV3_CampaignModeTable _data = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(_chapterNum, _stageNum));
            texBossIcon_.mainTexture = ResourceManager.Instance.LoadCharIcon(_data.BossImage);
        }
    }
}
