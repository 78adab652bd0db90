using UnityEngine;
using System.Collections;

using Revolt3;
using Revolt3.Effect;
using UISystem;

/// <summary>
/// Loading screen from a race back to the lobby: the race's camera, cars, skid marks, track and
/// bundles are released, the lobby objects come back, then the lobby opens with the given popups
/// reopened over it in order.
/// </summary>
public class uRaceToLobby : MainUIBase
{
	/// <summary>
	/// The popups to reopen over the lobby, first one lowest; none when empty.
	/// </summary>
	public class Value : UIValueBase
	{
		public OpenSubUIValue[] subUIs_;

		public Value(params OpenSubUIValue[] _subUIs)
		{
			subUIs_ = _subUIs;
		}
	}

	[SerializeField] uLoadingBar bar_;
	[SerializeField] uToolTip tooltip_;

	Value value_;

	public override eMainUI GetUIType()
	{
		return eMainUI.MU_RACE_TO_LOBBY;
	}

	public override IEnumerator OnOpen(UIValueBase _value)
	{
		value_ = _value as Value;

		bar_.Init(eLoadingBarType.LOAD);
		tooltip_.PlayToolTip();

		StartCoroutine(Init_Coroutine());
		yield return null;
	}

	IEnumerator Init_Coroutine()
	{
		SoundMgr.Instance.StopBgm(true);

		// Out of the race: the lobby's UI setting runs only with no race mode.
		GameManager.Instance.CurrentRaceMode = MyData.Data.ePlayType.None;
		GameManager.Instance.IsAutoRace = false;
		ReplayMgr.Ins.IsReplayMode_ = false;

		// A multiplayer race left before its end leaves its room.
		if (GameManager.Instance.CurrentGameMode == eGameMode.MULTIPLAY)
		{
			Revolt3.Mode.MultiMgr.Instance.ExitRoom();
		}

		bar_.SetPercent(0.1f);
		yield return new WaitForEndOfFrame();

		// Released in the order the tutorial's way back uses: what points at the track first, the
		// track next, the bundles last.
		CameraManager.Instance.ChangeCamera(eCameraType.CT_NONE);
		PlayerManager.Instance.Clear();
		SkidMarkMgr.Instance.Release();
		CarManager.Instance.ReleaseCar();

		bar_.SetPercent(0.2f);
		yield return new WaitForEndOfFrame();

		MapManager.Instance.RemoveAll();

		bar_.SetPercent(0.3f);
		yield return new WaitForEndOfFrame();

		BundleMgr.UnloadAssetBundleAll();
		yield return new WaitForSeconds(0.1f);

		// The lobby objects were hidden for the race; LoadObject reuses them and the player's car.
		LobbyManager.Instance.SetActiveLobbyObj(true);
		yield return StartCoroutine(LobbyManager.Instance.LoadObject(bar_, null));

		bar_.SetPercent(1.0f);
		yield return new WaitForSeconds(0.1f);

		OpenSubUIValue[] subUIs = (value_ != null && value_.subUIs_ != null) ? value_.subUIs_ : new OpenSubUIValue[0];

		// Refused while the switch to this screen still holds the lock; tried again each frame.
		while (UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY, null, true, subUIs) == false)
		{
			yield return null;
		}
	}
}
