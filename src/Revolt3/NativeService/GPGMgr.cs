/*
 * Google Play Games implementation of NativeMgr, reached through Unity's Social API once Init
 * activates PlayGamesPlatform. Login authenticates, reloads achievement states into
 * NativeServiceMgr.Instance.achievementClearState_ and empties its leaderboardScore_ cache.
 * Additive score reports use that cache and fetch the player's current score from the server first
 * when no entry exists. Each completed report stores the new total back in the cache. Most calls
 * return silently when the local user is not authenticated.
 */
using UnityEngine;
using System;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace Revolt3.NativeService
{
public class GPGMgr : NativeMgr
{
    public bool IsLoggedIn { get; private set; }

    public override void Init()
    {
        IsLoggedIn = false;
        PlayGamesClientConfiguration _config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(_config);
        // Activate makes this platform the one behind Social, so every Social call in this class
        // goes to Google Play Games.
        PlayGamesPlatform.Activate();
        Log("GPG Initialize");
    }


    /// <summary>
    /// The loading indicator stays up until sign-in answers; the callback receives its result.
    /// </summary>
    public override void Login(DelegateBool _callback)
    {
        GameManager.Instance.ShowLoading(true);
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(delegate(bool _result)
            {
                this.IsLoggedIn = _result;
                Log("Login Result -> " + _result);
                Log("UserID : " + Social.localUser.id);
                if (_result)
                {
                    InitAchievement();
                    // Emptied on each successful sign-in so additive scores are rebuilt from the
                    // server, not from values cached earlier.
                    NativeServiceMgr.Instance.leaderboardScore_.Clear();
                    GameManager.Instance.ShowLoading(false);
                    _callback(this.IsLoggedIn);
                }
                else
                {
                    Log("Login Failed");
                    GameManager.Instance.ShowLoading(false);
                    _callback(this.IsLoggedIn);
                }
            });
        }
        else
        {
            GameManager.Instance.ShowLoading(false);
            // Already authenticated: reports the stored IsLoggedIn without signing in again.
            _callback(this.IsLoggedIn);
        }
    }


    public override void Logout()
    {
    }

    
    public override void ShowAchievementUI()
    {
        if (!Social.localUser.authenticated)
            return;
        Social.ShowAchievementsUI();
    }


    public override void ShowLeaderboardUI()
    {
        if (!Social.localUser.authenticated)
            return;
        Social.ShowLeaderboardUI();
    }


    public override void SetAchievementInfo(string _id)
    {
        if (!Social.localUser.authenticated)
            return;
        // Update achievement info
        Social.ReportProgress(_id, 100, delegate(bool success)
        {
            // Runs when the report finishes. The cached state becomes true only on success, with
            // progress 100 counting as completion.
            UISystem.UIManager.Instance.SetDbgCode("GPGMgr Achievement Success? : " + success.ToString());
            if(success)
                NativeServiceMgr.Instance.achievementClearState_[_id] = true;
        });
    }


    private void InitAchievement()
    {
        // Cleared before the asynchronous load so Add below does not meet IDs left from an earlier
        // load.
        NativeServiceMgr.Instance.achievementClearState_.Clear();     // 초기화
        Social.LoadAchievements(delegate(IAchievement[] _data)
        {
            for (int i = 0; i < _data.Length; i++)
            {
                NativeServiceMgr.Instance.achievementClearState_.Add(_data[i].id, _data[i].completed);
                Log("SetAchievement : " + _data[i].id + ", " + _data[i].completed);
            }
        });
    }


    public override void SetLeaderboardScore(string _id, long _score, bool _add)
    {
        if (!Social.localUser.authenticated)
            return;

        Log("SetLeaderboardScore -> " + _id + ", " + _score + ", " + _add);
        if(_add)
        {
            long _cur = _score;
            // Worked case: a cache of 500 with _score 30 recurses with 530 and _add false, which
            // reports 530.
            if(NativeServiceMgr.Instance.leaderboardScore_.ContainsKey(_id))
            {
                _cur += NativeServiceMgr.Instance.leaderboardScore_[_id];
                SetLeaderboardScore(_id, _cur, false);
            }
            else
            {
                // With no cached score, this fetches the player's score, which caches it, and
                // repeats the same additive call so the retry finds the entry. If the fetched data
                // is not valid, the callback never runs and nothing is reported.
                GetLeaderboardScore(_id, delegate 
                {
                    SetLeaderboardScore(_id, _score, true);
                });
            }
        }
        else
        {
            // Update Leaderboard info
            Social.ReportScore(_score, _id, delegate(bool success)
            {
                UISystem.UIManager.Instance.SetDbgCode("GPGMgr Leaderboard Success? : " + success.ToString() + ", " + _score);
                // Caches the reported total so the next additive call builds on it.
                NativeServiceMgr.Instance.SetLeaderboardScore(_id, _score);
            });
        }
    }


    private void GetLeaderboardScore(string _id, DelegateDefault _callback)
    {
        if (!Social.localUser.authenticated)
            return;
        
        PlayGamesPlatform.Instance.LoadScores(_id,    // string        : Leaderboard ID
                                    LeaderboardStart.PlayerCentered,    // enum          : data collection position
                                    1,                  // int           : max results
                                    LeaderboardCollection.Public,    // enum          : public or friends
                                    LeaderboardTimeSpan.AllTime,     // enum          : daily, weekly, or alltime
                                    delegate (LeaderboardScoreData data) 
                                {
                                    if(data.Valid)
                                    {
                                        Log("Leaderboard ID : " + data.Title + ", " + data.PlayerScore.value + " -> " + data.PlayerScore.leaderboardID);
                                        // The cache key comes from the returned score's
                                        // leaderboard ID. It must equal _id for the retry in
                                        // SetLeaderboardScore to find it.
                                        NativeServiceMgr.Instance.SetLeaderboardScore(data.PlayerScore.leaderboardID, data.PlayerScore.value);
                                        _callback();
                                    }
                                });
    }


    public override Texture2D GetUserImage()
    {
        if (Social.localUser.authenticated)
            return Social.localUser.image;
        return null;
    }


    public override string GetUserImageUrl()
    {
        // Checks only that the platform instance exists, not authentication. Otherwise it returns
        // an empty string, unlike the null returned by the other getters.
        if (PlayGamesPlatform.Instance != null)
            return PlayGamesPlatform.Instance.GetUserImageUrl();
        return String.Empty;
    }


    public override string GetUserName()
    {
        if (Social.localUser.authenticated)
            return Social.localUser.userName;
        return null;
    }


    private void Log(string _msg)
    {
        Debug.Log("GPGMgr : " + _msg);
    }
}
}
