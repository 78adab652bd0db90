// Stand-in for the engine's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): calls go to
// Social.Active, which a plug-in may replace (the Google Play Games stand-in does on Activate). Until
// then the built-in LocalSocialPlatform answers: sign-in succeeds, reports succeed and are recorded,
// the achievement/leaderboard screens are only counted. Nothing is granted by it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		Texture2D image { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}

	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>The platform in use until a plug-in sets Social.Active; it records what the game reports.</summary>
	public class LocalSocialPlatform : ISocialPlatform
	{
		class User : ILocalUser
		{
			Texture2D image_;

			public bool authenticated { get; private set; }
			public string id { get { return "local_user"; } }
			public string userName { get { return "Player"; } }

			public Texture2D image
			{
				get { return image_ ?? (image_ = new Texture2D()); }
			}

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public bool completed { get; set; }
		}

		readonly User user_ = new User();

		/// <summary>Last progress reported per achievement ID.</summary>
		public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
		/// <summary>Last score reported per leaderboard ID.</summary>
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public int AchievementsUIShown;
		public int LeaderboardUIShown;

		public ILocalUser localUser
		{
			get { return user_; }
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Progress[achievementID] = progress;
			EngineHost.Device("achievement " + achievementID + ": " + progress + "%");
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores[board] = score;
			EngineHost.Device("score " + score + " to leaderboard " + board);
			callback?.Invoke(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			var list = new List<IAchievement>();
			foreach (var pair in Progress)
				list.Add(new Achievement { id = pair.Key, completed = pair.Value >= 100.0 });
			callback?.Invoke(list.ToArray());
		}

		public void ShowAchievementsUI()
		{
			AchievementsUIShown++;
		}

		public void ShowLeaderboardUI()
		{
			LeaderboardUIShown++;
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new LocalSocialPlatform();

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}
