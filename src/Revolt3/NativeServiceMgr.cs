using UnityEngine;
using System.Collections.Generic;

using MyData.Data;
using Revolt3.NativeService;

namespace Revolt3
{
    /// <summary>
    /// Game-service front: picks the platform backend (Google Play Games, as the Android build does)
    /// and keeps what the backends report: which achievements are cleared and the last known score
    /// of each leaderboard.
    /// </summary>
    public class NativeServiceMgr : MonoBehaviour
    {
        static NativeServiceMgr instance_ = null;
        /// <summary>
        /// Made on first use; it lives across scenes.
        /// </summary>
        public static NativeServiceMgr Instance
        {
            get
            {
                if (instance_ == null)
                {
                    GameObject _obj = new GameObject("NativeServiceMgr");
                    DontDestroyOnLoad(_obj);
                    _obj.AddComponent<NativeServiceMgr>();
                }
                return instance_;
            }
        }

        /// <summary>
        /// Leaderboard IDs; the backends load indexes 1 to 4.
        /// </summary>
        public string[] leaderboardID_ = { "leaderboard_0", "leaderboard_1", "leaderboard_2", "leaderboard_3", "leaderboard_4" };

        /// <summary>
        /// Achievement ID -> cleared, as the backend reports it.
        /// </summary>
        public Dictionary<string, bool> achievementClearState_ = new Dictionary<string, bool>();
        /// <summary>
        /// Leaderboard ID -> the player's last known score.
        /// </summary>
        public Dictionary<string, long> leaderboardScore_ = new Dictionary<string, long>();

        private NativeMgr backend_;

        void Awake()
        {
            instance_ = this;
            backend_ = gameObject.AddComponent<GPGMgr>();
            backend_.Init();
        }

        void OnDestroy()
        {
            if (instance_ == this)
                instance_ = null;
        }

        public void Login(DelegateBool _callback)
        {
            backend_.Login(_callback);
        }

        public void SetLeaderboardScore(string _id, long _score)
        {
            leaderboardScore_[_id] = _score;
        }

        /// <summary>
        /// Reports every car-count achievement reached with this many cars and not yet cleared.
        /// </summary>
        public void SetAchieve_Car(int _carCount)
        {
            SetAchieve(eAchieveType.Car, _carCount);
        }

        /// <summary>
        /// Reports every level achievement reached at this level and not yet cleared.
        /// </summary>
        public void SetAchieve_Level(int _level)
        {
            SetAchieve(eAchieveType.Level, _level);
        }

        private void SetAchieve(eAchieveType _type, int _value)
        {
            RV3_AchieveTable[] _tables = DataManager.GetRV3_AchieveTables();
            for (int i = 0; i < _tables.Length; i++)
            {
                if (_tables[i].AchieveType != _type || _tables[i].AchieveCount > _value)
                    continue;

                bool _cleared;
                if (achievementClearState_.TryGetValue(_tables[i].AchieveID, out _cleared) && _cleared)
                    continue;

                backend_.SetAchievementInfo(_tables[i].AchieveID);
            }
        }
    }
}
