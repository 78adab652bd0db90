/*
 * Contract for the game's platform social services: setup, login with a result callback, logout,
 * achievement and leaderboard reporting and display, and the signed-in player's name and image.
 */
using UnityEngine;

namespace Revolt3.NativeService
{
public abstract class NativeMgr : MonoBehaviour
{
    public abstract void Init();
    public abstract void Login(DelegateBool _callback);
    public abstract void Logout();
    public abstract void ShowAchievementUI();
    public abstract void ShowLeaderboardUI();
    public abstract void SetAchievementInfo(string _id);
    public abstract void SetLeaderboardScore(string _id, long _score, bool _add);
    public abstract Texture2D GetUserImage();
    public abstract string GetUserImageUrl();
    public abstract string GetUserName();
}
}
