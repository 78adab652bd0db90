// Stand-in for the iOS native plug-in: Game Center (GameCenterManager and the GK_* results), the
// ISN_* result and locale types, IOSNativeUtility and IOSNotificationController. Init lets the local
// player in; achievements and scores are recorded and reported back through the plug-in's events;
// the Game Center screens are only counted. Nothing here raises the locale or notification events:
// there is no device to answer them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameCenterManager keeps its state in static collections that last across calls:
/// RegisterAchievement adds each id once, SubmitAchievement keeps the highest percent seen per id,
/// ReportScore keeps the last score per board, and LoadAchievements and LoadLeaderboardInfo read
/// these back. Each event is raised inside the call that causes it, so a handler has to be
/// subscribed before that call. Progress reported for an id that was never registered stays out of
/// Achievements.
/// </summary>
public class ISN_Result
{
	public ISN_Result(bool succeeded)
	{
		IsSucceeded = succeeded;
	}

	public bool IsSucceeded { get; private set; }
}

public class ISN_Locale
{
	public string CountryCode { get; set; }
}

public class ISN_LocalNotification
{
}

public class IOSNotificationDeviceToken
{
	public string tokenString { get; set; }
}

public static class IOSNativeUtility
{
	public static event Action<ISN_Locale> OnLocaleLoaded;
}

public static class IOSNotificationController
{
	public static event Action<IOSNotificationDeviceToken> OnDeviceTokenReceived;
	public static event Action<ISN_Result> OnNotificationScheduleResult;
}

public enum GK_TimeSpan
{
	TODAY,
	WEEK,
	ALL_TIME,
}

public enum GK_CollectionType
{
	GLOBAL,
	FRIENDS,
}

public class GK_Player
{
	public string Id { get; internal set; }
	public string Alias { get; internal set; }
	public Texture2D BigPhoto { get; internal set; }
}

public class GK_AchievementTemplate
{
	public string Id { get; internal set; }
	public float Progress { get; internal set; }
}

public class GK_AchievementProgressResult : ISN_Result
{
	public GK_AchievementProgressResult(GK_AchievementTemplate achievement) : base(true)
	{
		Achievement = achievement;
	}

	public GK_AchievementTemplate Achievement { get; private set; }
}

public class GK_Score
{
	public string LeaderboardId { get; internal set; }
	public long LongScore { get; internal set; }
}

public class GK_Leaderboard
{
	readonly GK_Score score_;

	internal GK_Leaderboard(GK_Score score)
	{
		score_ = score;
	}

	/// <summary>The local player's score; the stand-in keeps one score per board.</summary>
	public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection)
	{
		return score_;
	}
}

public class GK_LeaderboardResult : ISN_Result
{
	public GK_LeaderboardResult(GK_Leaderboard leaderboard) : base(true)
	{
		Leaderboard = leaderboard;
	}

	public GK_Leaderboard Leaderboard { get; private set; }
}

public static class GameCenterManager
{
	static readonly List<string> registered_ = new List<string>();
	static readonly Dictionary<string, float> progress_ = new Dictionary<string, float>();
	static readonly Dictionary<string, long> scores_ = new Dictionary<string, long>();

	public static event Action<GK_AchievementProgressResult> OnAchievementsProgress;
	public static event Action<ISN_Result> OnAchievementsReset;
	public static event Action<ISN_Result> OnAchievementsLoaded;
	public static event Action<GK_LeaderboardResult> OnScoreSubmitted;
	public static event Action<GK_LeaderboardResult> OnLeadrboardInfoLoaded;
	public static event Action<ISN_Result> OnAuthFinished;

	/// <summary>Null until Init has signed the player in.</summary>
	public static GK_Player Player { get; private set; }

	/// <summary>Filled by LoadAchievements: every registered achievement with its progress.</summary>
	public static List<GK_AchievementTemplate> Achievements { get; } = new List<GK_AchievementTemplate>();

	public static int AchievementsShown { get; private set; }
	public static int LeaderboardsShown { get; private set; }

	public static IReadOnlyDictionary<string, float> ReportedProgress
	{
		get { return progress_; }
	}

	public static IReadOnlyDictionary<string, long> ReportedScores
	{
		get { return scores_; }
	}

	public static void RegisterAchievement(string achievementId)
	{
		if (!registered_.Contains(achievementId))
			registered_.Add(achievementId);
	}

	/// <summary>Signs the local player in and answers OnAuthFinished.</summary>
	public static void Init()
	{
		if (Player == null)
			Player = new GK_Player { Id = "G:local_player", Alias = "Player", BigPhoto = new Texture2D() };
		OnAuthFinished?.Invoke(new ISN_Result(true));
	}

	public static void LoadAchievements()
	{
		Achievements.Clear();
		foreach (string id in registered_)
		{
			progress_.TryGetValue(id, out float progress);
			Achievements.Add(new GK_AchievementTemplate { Id = id, Progress = progress });
		}
		OnAchievementsLoaded?.Invoke(new ISN_Result(Player != null));
	}

	public static void SubmitAchievement(float percent, string achievementId)
	{
		progress_.TryGetValue(achievementId, out float old);
		progress_[achievementId] = Math.Max(old, percent);
		OnAchievementsProgress?.Invoke(new GK_AchievementProgressResult(new GK_AchievementTemplate { Id = achievementId, Progress = progress_[achievementId] }));
	}

	public static void ReportScore(long score, string leaderboardId)
	{
		scores_[leaderboardId] = score;
		OnScoreSubmitted?.Invoke(new GK_LeaderboardResult(new GK_Leaderboard(new GK_Score { LeaderboardId = leaderboardId, LongScore = score })));
	}

	public static void LoadLeaderboardInfo(string leaderboardId)
	{
		scores_.TryGetValue(leaderboardId, out long score);
		OnLeadrboardInfoLoaded?.Invoke(new GK_LeaderboardResult(new GK_Leaderboard(new GK_Score { LeaderboardId = leaderboardId, LongScore = score })));
	}

	public static void ShowAchievements()
	{
		AchievementsShown++;
	}

	public static void ShowLeaderboards()
	{
		LeaderboardsShown++;
	}
}
