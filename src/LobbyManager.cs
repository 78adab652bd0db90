/*
 * Builds and tears down the lobby's 3D scene and points the lobby UI at it. LoadObject is a
 * coroutine that loads the main-car root, the floor and the player car in that order, reporting
 * progress to a loading bar, and it skips any piece that is already loaded. OutGameUISetting and
 * ShowroomUISetting then find the UI components in the scene, show or hide the floor's RC
 * controller, aim the spin camera and switch the lighting. OutGameUISetting reads floorObj_, so it
 * needs LoadObject to have run first. ReleaseLobbyObject destroys the loaded objects and clears
 * their fields, so the next LoadObject loads everything again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Revolt3;
using Revolt3.UI;
using Revolt3.Racing;
using Revolt3.Car;
using UISystem.Lobby;

public class LobbyManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it stays null until an instance has woken. If more than one instance wakes,
	/// the last one to wake wins.
	/// </summary>
	private static LobbyManager instance_ = null;
    private uTopBar topBar_ = null;
    private uBottomBar bottomBar_ = null;
    private uCarInfo carInfo_ = null;
    private MySpinMouse spinMouse_ = null;

    private GameObject ui3dMainCarObj_ = null;
    private GameObject playerCar_ = null;
    private GameObject floorObj_ = null;
    private GameObject floorRcController_ = null;

    #region Property.
    /// <summary>
    /// The getter returns null when the cached bar's gameObject compares equal to null. Unity's
    /// overloaded equality also treats a destroyed object as null, so callers only need a null
    /// check.
    /// </summary>
    public uTopBar TopBar
    {
        get
        {
            if (topBar_ != null && topBar_.gameObject != null)
                return topBar_;

            return null;
        }
        set { topBar_ = value; }
    }

    public uBottomBar BottomBar
    {
        get
        {
            if (bottomBar_ != null && bottomBar_.gameObject != null)
                return bottomBar_;

            return null;
        }
        set { bottomBar_ = value; }
    }

    public uCarInfo CarInfo
    {
        get
        {
            if (carInfo_ != null && carInfo_.gameObject != null)
                return carInfo_;

            return null;
        }
        set { carInfo_ = value; }
    }

    public MySpinMouse SpinMouse
    {
        get
        {
            if (spinMouse_ != null && spinMouse_.gameObject != null)
                return spinMouse_;

            return null;
        }
        set { spinMouse_ = value; }
    }

    public static LobbyManager Instance 
	{
		get
		{
			return instance_;
		}
	}
	#endregion
	
	#region MonoBehaviour Functions.
    void Awake()
    {
        instance_ = this;
    }
    #endregion

    #region Load Resource.
    /// <summary>
    /// Progress is set to 0.5, 0.7 and then 0.85, and each step waits for the end of a frame.
    /// Because every piece is loaded only when its field is null, a second run skips the loading
    /// steps and only reassigns the cached car.
    /// </summary>
    public IEnumerator LoadObject(UISystem.uLoadingBar _bar, DelegateDefault _callback)
    {
        if (ui3dMainCarObj_ == null)
        {
            if (_bar != null)
            {
                _bar.SetPercent(0.5f);
                yield return new WaitForEndOfFrame();
            }

            ui3dMainCarObj_ = BundleMgr.Ins.LoadAsset(Constants.ResourcePath.UI3DMainCar, typeof(GameObject)) as GameObject;
            // The field first holds the loaded prefab, then it is overwritten with the clone, so
            // only the scene instance is kept.
            ui3dMainCarObj_ = Instantiate(ui3dMainCarObj_);
            ui3dMainCarObj_.transform.parent = this.transform;
            ui3dMainCarObj_.transform.position = Values.vector3Zero_;

            BundleMgr.UnloadAssetBundle(Constants.ResourcePath.UI3DMainCar, false);
            yield return new WaitForSeconds(0.1f);
        }

        if (floorObj_ == null)
        {
            if (_bar != null)
            {
                _bar.SetPercent(0.7f);
                yield return new WaitForEndOfFrame();
            }

            GameObject _floor = BundleMgr.Ins.LoadAsset(Constants.ResourcePath.LobbyBG, typeof(GameObject)) as GameObject;
            floorObj_ = Instantiate(_floor);
            // The floor is a child of the main-car root, so anything that hides or destroys the
            // root also affects the floor.
            floorObj_.transform.parent = ui3dMainCarObj_.transform;
            floorObj_.transform.localPosition = Values.vector3Zero_;

            BundleMgr.UnloadAssetBundle(Constants.ResourcePath.LobbyBG, false);
            yield return new WaitForSeconds(0.1f);
        }

        if (_bar != null)
        {
            _bar.SetPercent(0.85f);
            yield return new WaitForEndOfFrame();
        }

        // On the first run the car resource is loaded. On later runs the cached car is handed back
        // to UIMainCar instead.
        if (playerCar_ == null)
            playerCar_ = UIMainCar.Ins.LoadCarResource();
        else
            UIMainCar.Ins.SetMyCar(playerCar_);

        yield return new WaitForEndOfFrame();
        // Physics is enabled only after the end-of-frame wait. The callback runs after this line,
        // so callers get a car whose rigidbody is not kinematic.
        UIMainCar.Ins.MyCar.rigidbody.isKinematic = false;

        if (_callback != null)
            _callback();
    }

    /// <summary>
    /// The resource is first loaded asynchronously and fetched from the cache. If that gives null,
    /// a synchronous LoadRes is tried. If the result is still null, nothing is instantiated. The
    /// clone is not stored in any field.
    /// </summary>
    public IEnumerator LoadShowroomCar(CarTableData _table)
    {
        UnityEngine.Object ObjRes = null;
        yield return StartCoroutine(ResourceManager.Instance.LoadResAsync(Constants.ResourcePath.UI3DShowroomCar));
        ObjRes = ResourceManager.Instance.GetRes(Constants.ResourcePath.UI3DShowroomCar);
        if (ObjRes == null)
            ObjRes = ResourceManager.Instance.LoadRes(Constants.ResourcePath.UI3DShowroomCar);

        if (ObjRes != null)
        {
            GameObject _showroomCar = ObjRes as GameObject;
            _showroomCar = Instantiate(_showroomCar);
            _showroomCar.transform.parent = this.transform;
            _showroomCar.transform.position = Values.vector3Zero_;
        }

        yield return new WaitForEndOfFrame();
    }
    #endregion

    #region New Car.
    /// <summary>
    /// Returns false without sending a request when the kit list is empty, when auto new car is
    /// off, or when the main UI is locked by a sub UI. Returns true as soon as the request is sent,
    /// before the server callback opens the new-car sub UI.
    /// </summary>
    public bool GetNewCar()
    {
        if (GameManager.Instance.UserData.fullKitList_.Count < 1 ||
            GameManager.Instance.IsAutoNewCarOff ||
            UISystem.UIManager.Instance.IsMainUILockWithSubUI)
        {
            return false;
        }

        // The joint ID is read before the request, so the callback uses the first kit as it was
        // when the request was sent.
        int _newCarJointID = GameManager.Instance.UserData.fullKitList_[0].CarJointID;
        NetworkManager.Instance.GetNewCar(GameManager.Instance.UserData.fullKitList_[0].BodyTable.ID, delegate()
        {
            UISystem.NewCarValue _newCarValue = new UISystem.NewCarValue(true, _newCarJointID);
            UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_NEWCAR, _newCarValue);
        });

        return true;
    }
    #endregion

    #region Set UI.
    /// <summary>
    /// Does nothing while a race mode is set. The UI components are looked up again on every call,
    /// so stale references are replaced.
    /// </summary>
    public void OutGameUISetting()
    {
        if (GameManager.Instance.CurrentRaceMode != MyData.Data.ePlayType.None)
            return;

        TopBar = GameObject.FindObjectOfType(typeof(uTopBar)) as uTopBar;
        BottomBar = GameObject.FindObjectOfType(typeof(uBottomBar)) as uBottomBar;
        CarInfo = GameObject.FindObjectOfType(typeof(uCarInfo)) as uCarInfo;
        SpinMouse = GameObject.FindObjectOfType<MySpinMouse>();

        // 바닥 모양.
        SetFloorObj();

        // Top Bar.
        SetTopBar_Lobby();

        // CarInfo.
        SetCarInfo();

        // 차량 RC.
        if (UIMainCar.Ins != null)
        {
            UIMainCar.Ins.SetCarPos(UISystem.UIManager.Instance.GetCurMainUIType());
            if (SpinMouse != null)
            {
                SpinMouse.SetTarget(UIMainCar.Ins.CamPos);
                // Limits the X rotation of the spin camera to between 0 and 90 degrees.
                SpinMouse.SetLimitX(true, 0f, 90f);
            }
        }

        // 라이팅.
        LightManager.Intance.ChangeLight(eLightType.LT_LOBBY);

        // ResetUpdateIcon is called by name after 0.25 seconds and resets every alpha tween.
        Invoke("ResetUpdateIcon", 0.25f);  // Invoke 시간 변경시, 연출부분 딜레이도 변경 해주세요.
    }

    private void ResetUpdateIcon()
    {
        MyTweenAlpha.TotalReset();
    }

    public void ShowroomUISetting()
    {
        SpinMouse = GameObject.FindObjectOfType<MySpinMouse>();
        // The target and limit are set only when both the showroom car and the spin mouse exist.
        // The lighting below changes either way.
        if(uShowroomCar.Instance != null && SpinMouse != null)
        {
            if (uShowroomCar.Instance != null)
            {
                SpinMouse.SetTarget(uShowroomCar.Instance.CamPos);
            }

            SpinMouse.SetLimitX(true, 0f, 90f);
        }

        // 라이팅.
        LightManager.Intance.ChangeLight(eLightType.LT_LOBBY);
    }

    private void SetTopBar_Lobby()
    {
        if (TopBar != null)
        {
            TopBar.freeWatch_.SetFreeReward(false);
            TopBar.freeWatch_.SetSpecialReward(false);
            // Only these three ticket types are shown in their small form.
            TopBar.ticketSet_.SetActiveSmallObj(new MyData.Data.eTicketType[3]
                {
                    MyData.Data.eTicketType.Battery, 
                    MyData.Data.eTicketType.Ticket, 
                    MyData.Data.eTicketType.Token
                });
            TopBar.SetNewMission();
            TopBar.SetNewMail();
        }
    }

    /// <summary>
    /// The controller child is found once and then cached. When IsGameQuality(MEDIUM) is false, the
    /// controller is always hidden. Otherwise it is shown only on the lobby main UI, so on the
    /// upgrade screen, for example, it is hidden.
    /// </summary>
    private void SetFloorObj()
    {
        // 로비 바닥 RC콘트롤러 On/Off.
        if (floorRcController_ == null)
            floorRcController_ = floorObj_.transform.FindChild("RC_Controller_01").gameObject;
        
        if (floorRcController_ != null)
        {
            if (GameManager.Instance.IsGameQuality(eGameQuality.MEDIUM) == false)
            {
                if (floorRcController_ != null)
                    floorRcController_.SetActive(false);
            }
            else
            { 
                if (UISystem.UIManager.Instance.GetCurMainUIType() != eMainUI.MU_LOBBY)
                    floorRcController_.SetActive(false);
                else
                    floorRcController_.SetActive(true);
            }
        }
    }

    public void ReleasePlayerCar()
    {
        UIMainCar.Ins.ReleaseCarBody();
        // Clearing the cache makes the next LoadObject call LoadCarResource again instead of
        // reusing the old car.
        playerCar_ = null;
    }

    /// <summary>
    /// CarInfo is initialised first, then the upgrade or customize screen is refreshed if it is
    /// current, and the bottom bar is initialised last.
    /// </summary>
    public void SetCarInfo()
    {
        if (CarInfo != null)
            CarInfo.Init();

        if (UISystem.UIManager.Instance.GetCurMainUIType() == eMainUI.MU_UPGRADE)
            UISystem.uUpgrade.SetUpgradeInfo();
        else if (UISystem.UIManager.Instance.GetCurMainUIType() == eMainUI.MU_CUSTOMIZE)
            UISystem.Customize.uSetCustomize.Instance.Init();

        if (BottomBar != null)
            BottomBar.Init();
    }

    public void SetNewMissionIcon()
    {
        if (TopBar == null)
            return;
        
        TopBar.SetNewMission();
    }    
    public void SetNewMail()
    {
        if (TopBar == null)
            return;

        TopBar.SetNewMail();
    }
    #endregion

    #region ETC...
    public void SetActiveFloorObj(bool _active)
    {
        if (floorObj_ != null)
            floorObj_.SetActive(_active);
    }

    /// <summary>
    /// Hiding the main-car root also hides the floor, because the floor is its child.
    /// </summary>
    public void SetActiveLobbyObj(bool _active)
    {
        if (ui3dMainCarObj_ != null)
            ui3dMainCarObj_.SetActive(_active);
    }

    public void ReleaseLobbyObject()
    {
        // When there is no UIMainCar, the method returns early and nothing is destroyed or
        // cleared.
        if (UIMainCar.Ins == null)
            return;

        UIMainCar.Ins.ReleaseCarBody();
        DestroyImmediate(ui3dMainCarObj_);
        DestroyImmediate(playerCar_);
        DestroyImmediate(floorObj_);
        DestroyImmediate(floorRcController_);

        // The fields are nulled so that LoadObject's null checks reload every piece.
        ui3dMainCarObj_ = null;
        playerCar_ = null;
        floorObj_ = null;
        floorRcController_ = null;
    }
    #endregion
}
