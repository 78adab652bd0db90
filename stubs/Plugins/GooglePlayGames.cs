// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): the client
// configuration, PlayGamesPlatform as the Social platform once activated, and the score query.
// Sign-in lets the local player in; achievements and scores are only recorded (through the engine's
// LocalSocialPlatform) and read back; the achievement and leaderboard screens are only counted.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public bool SavedGames { get; private set; }

		public class Builder
		{
			bool savedGames_;

			public Builder EnableSavedGames()
			{
				savedGames_ = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { SavedGames = savedGames_ };
			}
		}
	}

	public enum LeaderboardStart
	{
		TopScores,
		PlayerCentered,
	}

	public enum LeaderboardCollection
	{
		Public,
		Social,
	}

	public enum LeaderboardTimeSpan
	{
		Daily,
		Weekly,
		AllTime,
	}

	public class LeaderboardScoreData
	{
		public bool Valid { get; internal set; }
		public string Title { get; internal set; }
		public IScore PlayerScore { get; internal set; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
		}

		readonly LocalSocialPlatform local_ = new LocalSocialPlatform();

		/// <summary>Null until InitializeInstance or Activate.</summary>
		public static PlayGamesPlatform Instance { get; private set; }

		public PlayGamesClientConfiguration Configuration { get; private set; }

		/// <summary>What was reported and how often the screens were asked for.</summary>
		public LocalSocialPlatform Record
		{
			get { return local_; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform { Configuration = configuration };
		}

		/// <summary>Makes this the platform behind UnityEngine.Social.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
				InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return local_.localUser; }
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			local_.ReportProgress(achievementID, progress, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			local_.ReportScore(score, board, callback);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			local_.LoadAchievements(callback);
		}

		public void ShowAchievementsUI()
		{
			local_.ShowAchievementsUI();
		}

		public void ShowLeaderboardUI()
		{
			local_.ShowLeaderboardUI();
		}

		/// <summary>The player's own entry: the last score reported to that board, 0 if none.</summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			local_.Scores.TryGetValue(leaderboardId, out long value);
			callback?.Invoke(new LeaderboardScoreData
			{
				Valid = localUser.authenticated,
				Title = leaderboardId,
				PlayerScore = new Score { leaderboardID = leaderboardId, value = value },
			});
		}

		/// <summary>The local player has no picture.</summary>
		public string GetUserImageUrl()
		{
			return string.Empty;
		}
	}
}
