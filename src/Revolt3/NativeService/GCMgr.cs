/*
 * Game Center implementation of NativeMgr built on the events of GameCenterManager. Init
 * subscribes the handlers, so it must run before Login. Login registers achievement IDs from the
 * data table, stores its callback and starts authentication, whose outcome arrives in
 * OnAuthFinished. A successful sign-in then loads leaderboard scores and achievements. Their
 * handlers fill the caches on NativeServiceMgr.Instance (achievementClearState_ and
 * leaderboardScore_), and SetLeaderboardScore reads those caches when adding to a score.
 */
using UnityEngine;
using System;

using MyData.Data;

namespace Revolt3.NativeService
{
public class GCMgr : NativeMgr
{
    #region EventHandler

    DelegateBool loginCallback_;
    bool isLogined_;

    public override void Init()
    {
        isLogined_ = false;
        // Each Init call adds these handlers again, so calling it twice runs every handler twice
        // per event.
        GameCenterManager.OnAchievementsProgress += HandleOnAchievementsProgress;
        GameCenterManager.OnAchievementsReset += HandleOnAchievementsReset;
        GameCenterManager.OnAchievementsLoaded += OnAchievementsLoaded;
        GameCenterManager.OnScoreSubmitted += OnScoreSubmitted;
        GameCenterManager.OnLeadrboardInfoLoaded += OnLeaderboardInfoLoaded;
        GameCenterManager.OnAuthFinished += OnAuthFinished;
    }

    public override void Login(DelegateBool _callback)
    {
        // When already signed in, Login answers at once without re-registering achievements or
        // authenticating again.
        if(isLogined_)
        {
            _callback(true);
            return;
        }

        Log("Login");
        var _tables = DataManager.GetRV3_AchieveTables();
        for (int i = 0; i < _tables.Length; i++)
            GameCenterManager.RegisterAchievement(_tables[i].AchieveID);

        // Held until OnAuthFinished, which calls it and then clears it.
        loginCallback_ = _callback;
        GameCenterManager.Init();
    }

    public override void Logout()
    {

    }

    public override string GetUserImageUrl()
    {
        return String.Empty;
    }

    public override Texture2D GetUserImage()
    {
        return GameCenterManager.Player.BigPhoto;
    }

    public override string GetUserName()
    {
        return GameCenterManager.Player.Alias;
    }

    public override void ShowAchievementUI()
    {
        if (isLogined_)
            GameCenterManager.ShowAchievements();
        else
        {
            // When not signed in, this replaces any pending login callback with one that opens
            // achievements after a later successful authentication, then opens an external URL.
            // The callback fires only if an authentication event follows.
            loginCallback_ = delegate(bool _result)
            {
                if(_result)
                    GameCenterManager.ShowAchievements();
            };
            Application.OpenURL("gamecenter://");
        }
    }

    public override void ShowLeaderboardUI()
    {
        if(isLogined_)
            GameCenterManager.ShowLeaderboards();
        else
        {
            loginCallback_ = delegate(bool _result)
            {
                if(_result)
                    GameCenterManager.ShowLeaderboards();
            };
            Application.OpenURL("gamecenter://");
        }
    }

    private void OnAuthFinished(ISN_Result res)
    {
        if (res.IsSucceeded)
        {
            isLogined_ = true;
            // Leaderboard and achievement loads start only after a successful sign-in.
            InitLeaderboardScore();
            GameCenterManager.LoadAchievements();
            Log("AuthFinished -> ID: " + GameCenterManager.Player.Id + "\nAlias: " + GameCenterManager.Player.Alias);
        }
        else
        {
            isLogined_ = false;
            Log("AuthFinished -> Player authentication failed");
        }

        if (loginCallback_ != null)
            loginCallback_(res.IsSucceeded);
        // Cleared so a later authentication event cannot run the same callback again.
        loginCallback_ = null;
    }

    private void OnAchievementsLoaded(ISN_Result result)
    {
        Log("OnAchievementsLoaded -> " + result.IsSucceeded);
        if (result.IsSucceeded)
        {
            for(int i = 0; i < GameCenterManager.Achievements.Count; i++)
            {
                Log("OnAchievementsLoaded -> " + GameCenterManager.Achievements[i].Id + ":  " + GameCenterManager.Achievements[i].Progress);
                // An achievement counts as cleared when its progress is at least 100. Add requires
                // that the ID is not already in the shared dictionary.
                NativeServiceMgr.Instance.achievementClearState_.Add(GameCenterManager.Achievements[i].Id, GameCenterManager.Achievements[i].Progress >= 100f);
            }
        }
        Log("OnAchievementsLoaded Complete -> " + NativeServiceMgr.Instance.achievementClearState_.Count);
    }

    private void HandleOnAchievementsReset(ISN_Result obj)
    {
        Log( "All Achievements were reset" );
    }

    public override void SetAchievementInfo(string _id)
    {
        // Reports 100 percent progress, so each call completes the achievement outright.
        GameCenterManager.SubmitAchievement(100f, _id);
    }

    private void HandleOnAchievementsProgress(GK_AchievementProgressResult result)
    {
        Log("SubmitAchievement Finish : " + result.IsSucceeded + ", " + result.Achievement.Id + " , " + result.Achievement.Progress);
        if(result.IsSucceeded)
        {
            GK_AchievementTemplate achievement = result.Achievement;
            Debug.Log(achievement.Id + ":  " + achievement.Progress);
            // Only IDs already loaded by OnAchievementsLoaded are updated; others are ignored.
            if(NativeServiceMgr.Instance.achievementClearState_.ContainsKey(achievement.Id))
                NativeServiceMgr.Instance.achievementClearState_[achievement.Id] = achievement.Progress >= 100f;
        }
    }

    public override void SetLeaderboardScore(string _id, long _score, bool _add)
    {
        long _reportScore = _score;
        // Additive mode adds the cached score: a cache of 500 plus 30 reports 530. Without a
        // cached entry, the raw score is reported alone. The cache itself changes only when
        // OnScoreSubmitted sees the server result.
        if(_add)
        {
            if(NativeServiceMgr.Instance.leaderboardScore_.ContainsKey(_id))
                _reportScore += NativeServiceMgr.Instance.leaderboardScore_[_id];
            else
                Debug.Log("GCMgr : ERROR -> SetLeaderboardScore");
        }

        Log("SetLeaderboardScore -> " + _id + ", " + _score + ", " + _add);
        GameCenterManager.ReportScore(_reportScore, _id);
    }

    private void OnScoreSubmitted(GK_LeaderboardResult result)
    {
        if (result.IsSucceeded)
        {
            // Reads the player's all-time global score back from the result, so the cache follows
            // what the server holds rather than what was sent.
            var score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
            Log("Leaderboard OnScoreSubmitted... " + score.LeaderboardId + ", " + score.LongScore);
            NativeServiceMgr.Instance.SetLeaderboardScore(score.LeaderboardId, score.LongScore);
        }
    }

    private void InitLeaderboardScore()
    {
        // Loads leaderboardID_ entries 1 through 4; entry 0 is not requested.
        for(int i = 1; i <= 4; i++)
            GameCenterManager.LoadLeaderboardInfo(NativeServiceMgr.Instance.leaderboardID_[i]);
    }

    private void OnLeaderboardInfoLoaded(GK_LeaderboardResult result)
    {
        if(result.IsSucceeded)
        {
            var score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
            Log("Leaderboard Load... " + score.LeaderboardId + ", " + score.LongScore);
            // Same caching as OnScoreSubmitted, filling leaderboardScore_ after sign-in so
            // additive reports have a base.
            NativeServiceMgr.Instance.SetLeaderboardScore(score.LeaderboardId, score.LongScore);
        }
        else
        {
            Log("OnLeaderboardInfoLoaded Fail");
        }
    }
    #endregion

    private void Log(string _msg)
    {
        Debug.Log("GCMgr : " + _msg);
    }
}
}
