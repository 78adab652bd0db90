/*
 * Social service that does nothing: Login reports success at once and the profile getters return
 * null, so callers must accept a signed-in user without a name or image.
 */
using UnityEngine;

namespace Revolt3.NativeService
{
public class EditorMgr : NativeMgr
{
	public override void Init()
	{
	}
	public override void Logout()
	{
	}
	public override void Login(DelegateBool _callback)
	{
		_callback(true);
	}
	public override Texture2D GetUserImage()
	{
		return null;
	}
	public override string GetUserImageUrl()
	{
		return null;
	}
	public override string GetUserName()
	{
		return null;
	}
	public override void SetAchievementInfo(string _id)
	{

	}
	public override void SetLeaderboardScore(string _id, long _score, bool _add)
	{

	}

	public override void ShowAchievementUI()
	{

	}
	public override void ShowLeaderboardUI()
	{

	}
}
}
