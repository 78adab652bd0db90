/*
 * Loads game prefabs, textures, materials and audio by path for the rest of the game, reached
 * through the static Instance set in Awake. There are two sources. Resources paths go through
 * LoadRes and stay cached until UnLoadRes. Bundle paths go through BundleMgr, are instantiated or
 * returned, and then have their bundle unloaded. Most loaders build a path, load, log a warning
 * and return null on failure, and otherwise instantiate the asset or hand it back directly. Spline
 * markers and four kinds of car parts are recycled: a release method deactivates and stores an
 * object, and the matching get method reuses a stored one before loading anew.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UISystem;
using MyData.Data;
using Revolt3;
using Revolt3.Car;

/// <summary>
/// Single scene manager that loads prefabs and assets from Resources (cached in m_ResDic) or from
/// asset bundles via BundleMgr (not cached). It also pools spline markers and car parts. Every
/// loader but the async car body writes tmpPath_, so its value is only meaningful right after a call.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    #region * Value
    /// <summary>
    /// Cached transform of this manager; released car parts are parented under it while they wait
    /// in their lists.
    /// </summary>
    private Transform trans_ = null;
    /// <summary>
    /// The dictionary holds references to the loaded assets, which keeps them from being freed
    /// until UnLoadRes clears it.
    /// </summary>
    private Dictionary<string, Object> m_ResDic = new Dictionary<string, Object>();
    /// <summary>
    /// Besides the failure warning, the bundle loaders also pass this path to UnloadAssetBundle, so
    /// it must hold the path that actually loaded.
    /// </summary>
    private string tmpPath_ = string.Empty;

    /// <summary>
    /// Queues of deactivated spline markers; unlike the car part lists below, they have no size
    /// limit.
    /// </summary>
    private Queue<SplinePointByCursor> splinePointByCursorQue_ = new Queue<SplinePointByCursor>();
    private Queue<SplineCarPoint> splineCarPointQue_ = new Queue<SplineCarPoint>();

    /// <summary>
    /// Upper bound on each car part list. Releasing a ninth part of one kind destroys the oldest
    /// stored one, so no list keeps more than eight.
    /// </summary>
    private int carListMax_ = 8;
    /// <summary>
    /// Stored parts are found by GameObject.name, so a part must keep the name its Get method gave
    /// it to be matched again.
    /// </summary>
    private List<GameObject> carFrameList_ = new List<GameObject>();
    private List<GameObject> carOperationList_ = new List<GameObject>();
    private List<GameObject> carControlList_ = new List<GameObject>();
    private List<GameObject> carWheelList_ = new List<GameObject>();
    #endregion
    #region * Enable/Disable

    private static ResourceManager instance_ = null;
    public static ResourceManager Instance { get { return instance_; } }

    /// <summary>
    /// Each Awake overwrites instance_, so with more than one ResourceManager the one awakened last
    /// is what Instance returns; Instance is null until some Awake has run.
    /// </summary>
    private void Awake()
    {
        instance_ = this;
        trans_ = this.transform;

        m_ResDic.Clear();
    }
    #endregion
    #region [[ Common ]]


    #region * MemoryManager

    /// <summary>
    /// Returns the cached asset or loads it from Resources. A miss is cached only when the load
    /// gives non-null, so a path that fails is tried again on every call. The result is the shared
    /// asset, which callers instantiate or use as it is.
    /// </summary>
    public Object LoadRes(string Path)
    {
        if (m_ResDic.ContainsKey(Path))
            return m_ResDic[Path];

        Object asset = Resources.Load(Path);

        if (asset != null)
            m_ResDic.Add(Path, asset);

        return asset;
    }

    /// <summary>
    /// Coroutine that fills the cache without returning the asset; a caller yields on it and then
    /// reads the result with GetRes. It polls the request once per fixed update and does nothing if
    /// Path is already cached.
    /// </summary>
    public IEnumerator LoadResAsync(string Path)
    {
        if (!m_ResDic.ContainsKey(Path))
        {
            ResourceRequest Req = Resources.LoadAsync<Object>(Path);
            while (!Req.isDone)
                yield return new WaitForFixedUpdate();

            // Unlike LoadRes, the result is stored even when null, and LoadRes then returns that
            // cached null without trying Resources again.
            m_ResDic.Add(Path, Req.asset);
        }
        yield return null;
    }

    /// <summary>
    /// Clears the cache first because Unity does not unload assets still referenced from script
    /// fields such as this dictionary; objects already instantiated from them are not affected by
    /// the clear.
    /// </summary>
    public void UnLoadRes()
    {
        m_ResDic.Clear();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Cache lookup only: it never loads, so it returns null for a path until LoadRes or
    /// LoadResAsync has stored it.
    /// </summary>
    public Object GetRes(string Path)
    {
        if (m_ResDic.ContainsKey(Path))
            return m_ResDic[Path];

        return null;
    }

    #endregion

    #region * UI

    /// <summary>
    /// Instantiates the prefab named after the enum value under UI/MainUI and returns its
    /// MainUIBase. GetComponent gives null when the root lacks that component, though the instance
    /// is still left in the scene.
    /// </summary>
    public MainUIBase LoadMainUI(eMainUI _ui)
    {
        tmpPath_ = Values.MakeString("UI/MainUI/", _ui.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadMainUI :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        return obj.GetComponent<MainUIBase>();
    }

    /// <summary>
    /// Cached Resources prefab; each call makes a new root and returns its transform.
    /// </summary>
    public Transform LoadSubUIRoot()
    {
        tmpPath_ = "UI/SubUIRoot";
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadSubUIRoot :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        return obj.transform;
    }

    /// <summary>
    /// Same flow as LoadMainUI, under UI/SubUI, returning the SubUIBase on the new instance's root.
    /// </summary>
    public SubUIBase LoadSubUI(eSubUI _ui)
    {
        tmpPath_ = Values.MakeString("UI/SubUI/", _ui.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadSubUI :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        return obj.GetComponent<SubUIBase>();
    }

    #endregion

    #region * MapObject

    /// <summary>
    /// Builds the bundle path from the map name and direction and puts the instance at the origin
    /// with Values' zero rotation. It unloads the bundle with true and returns the first MegaShape
    /// on the instance or its children, or null if there is none.
    /// </summary>
    public MegaShape LoadMapPath(string _pathName, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Path/", _pathName, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadMapPath :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject pathObj = Instantiate(_obj) as GameObject;
        pathObj.transform.position = Values.vector3Zero_;
        pathObj.transform.rotation = Values.rotateZero_;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return pathObj.GetComponentInChildren<MegaShape>();
    }

    /// <summary>
    /// Looks first for a camera path made for iCarCount cars and, if that asset is missing, falls
    /// back to the one without a count. With iCarCount 0 only the count-free path is tried. For
    /// example, map "A" with 4 cars first tries the path built from "A", "4" and the direction,
    /// then the one from "A" and the direction.
    /// </summary>
    public MegaShape LoadMapCamPath(string _pathName, eDirectionType _direction = eDirectionType.Normal, int iCarCount = 0)
    {
        if (!iCarCount.Equals(0))
        {
            tmpPath_ = Values.MakeString("Map/CamScene/CamScene_", _pathName, "_", iCarCount.ToString(), "_", _direction.ToString());
        }
        else
        {
            tmpPath_ = Values.MakeString("Map/CamScene/CamScene_", _pathName, "_", _direction.ToString());
        }
        
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            if (!iCarCount.Equals(0))
            {
                tmpPath_ = Values.MakeString("Map/CamScene/CamScene_", _pathName, "_", _direction.ToString());
                _obj = BundleMgr.Ins.LoadAsset(tmpPath_);
                if(_obj == null)
                {
                    Debug.LogWarning("LoadMapCamPath :: Load Failed!!! :: " + tmpPath_);
                    return null;
                }
            }
            else
            {
                Debug.LogWarning("LoadMapCamPath :: Load Failed!!! :: " + tmpPath_);
                return null;
            }
        }

        GameObject pathObj = Instantiate(_obj) as GameObject;
        pathObj.transform.position = Values.vector3Zero_;
        pathObj.transform.rotation = Values.rotateZero_;
        // tmpPath_ now holds whichever path loaded, so after a fallback it is the fallback bundle
        // that gets unloaded.
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return pathObj.GetComponentInChildren<MegaShape>();
    }

    /// <summary>
    /// Resources prefab under Map/Objct with no name prefix, unlike LoadMapObj; the asset stays
    /// cached and each call returns a fresh instance.
    /// </summary>
    public GameObject LoadMapObjct(string _pathName)
    {
        tmpPath_ = Values.MakeString("Map/Objct/", _pathName);
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadMapObjct :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Same flow as LoadMapPath but returns the StartLine component; failures log under the
    /// LoadMapPath label.
    /// </summary>
    public StartLine LoadStartLine(string _pathName, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/StartLine/StartLine_", _pathName, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadMapPath :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject pathObj = Instantiate(_obj) as GameObject;
        pathObj.transform.position = Values.vector3Zero_;
        pathObj.transform.rotation = Values.rotateZero_;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return pathObj.GetComponentInChildren<StartLine>();
    }

    /// <summary>
    /// Reuses a queued marker and reactivates it, or instantiates a new one when the queue is
    /// empty. A failed load returns null, leaving the caller nothing to release later.
    /// </summary>
    public SplinePointByCursor GetSplinePointByCursor()
    {
        if (splinePointByCursorQue_.Count.Equals(0))
        {
            return LoadSplinePoint();
        }

        SplinePointByCursor _point = splinePointByCursorQue_.Dequeue();
        _point.gameObject.SetActive(true);
        return _point;
    }

    /// <summary>
    /// New markers come from the cached Resources prefab, so only the first one reads from
    /// Resources.
    /// </summary>
    private SplinePointByCursor LoadSplinePoint()
    {
        tmpPath_ = Values.MakeString("Map/SplinePoint");
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadSplinePoint :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject splineObj = Instantiate(_obj) as GameObject;
        return splineObj.GetComponent<SplinePointByCursor>();
    }

    /// <summary>
    /// Lets the marker reset itself through its own Release, then queues and hides it for the next
    /// GetSplinePointByCursor.
    /// </summary>
    public void ReleaseSplinePointByCursor(SplinePointByCursor _obj)
    {
        _obj.Release();
        splinePointByCursorQue_.Enqueue(_obj);
        _obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same queue-first reuse as GetSplinePointByCursor, for car markers.
    /// </summary>
    public SplineCarPoint GetSplineCarPoint()
    {
        if (splineCarPointQue_.Count.Equals(0))
        {
            return LoadSplineCarPoint();
        }

        SplineCarPoint _point = splineCarPointQue_.Dequeue();
        _point.gameObject.SetActive(true);
        return _point;
    }

    private SplineCarPoint LoadSplineCarPoint()
    {
        tmpPath_ = Values.MakeString("Map/SplineCarPoint");
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadSplineCarPoint :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject splineObj = Instantiate(_obj) as GameObject;
        return splineObj.GetComponent<SplineCarPoint>();
    }

    /// <summary>
    /// Same order as ReleaseSplinePointByCursor: the marker's Release, then enqueue, then
    /// deactivate.
    /// </summary>
    public void ReleaseSplineCarPoint(SplineCarPoint _obj)
    {
        _obj.Release();
        splineCarPointQue_.Enqueue(_obj);
        _obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resources prefab under Map/Object with an Obj_ prefix; cached, and instantiated on each
    /// call.
    /// </summary>
    public GameObject LoadMapObj(string _name)
    {
        tmpPath_ = Values.MakeString("Map/Object/Obj_", _name);
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadMapObj :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        return Instantiate(_obj) as GameObject;

    }

    /// <summary>
    /// This loader and the map feature loaders after it build a bundle path from a folder, a
    /// prefix, the name and the direction. They instantiate the asset where the prefab places it,
    /// unload the bundle with true, and return the instance.
    /// </summary>
    public GameObject LoadTrackSign(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Sign/Sign_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadTrackSign :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    public GameObject LoadDriftPoint(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Drift/Drift_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadDriftPoint :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    public GameObject LoadNitroArea(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Nitro/Nitro_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadNitroArea :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    public GameObject LoadPerfectRaceArea(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/PerfectRace/PR_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadPerfectRaceArea :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    public GameObject LoadItemObj(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Item/Item_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadItemObj :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    public GameObject LoadRewardItemObj(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/RewardItem/RewardItem_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadRewardItemObj :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    public GameObject LoadActionArea(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Action/Action_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadActionArea :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }


    public GameObject LoadJumpArea(string _name, eDirectionType _direction = eDirectionType.Normal)
    {
        tmpPath_ = Values.MakeString("Map/Jump/Jump_", _name, "_", _direction.ToString());
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadJumpArea :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return obj;
    }

    /// <summary>
    /// Loads with a Texture type filter and returns the asset itself rather than an Instantiate
    /// copy.
    /// </summary>
    public Texture LoadMinimapTexture(string _name)
    {
        tmpPath_ = Values.MakeString("UI/Minimap/minimap_", _name);
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_, typeof(Texture));

        if (_obj == null)
        {
            Debug.LogWarning("LoadMinimapTexture :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        
        // The returned Texture is used as it is, so its bundle goes without its assets.
        BundleMgr.UnloadAssetBundle(tmpPath_, false);
        return _obj as Texture;
    }
    #endregion

    #region * Other
    /// <summary>
    /// Loads one fixed bundle path and returns a new instance; failures log under the LoadLight
    /// label.
    /// </summary>
    public GameObject LoadLobbyObject()
    {
        tmpPath_ = Values.MakeString("Prefab/UI 3D Main Car");
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadLight :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Resources prefab chosen by the enum name, cached after the first load; each call
    /// instantiates a new one.
    /// </summary>
    public GameObject LoadLight(eLightType _type)
    {
        tmpPath_ = Values.MakeString("Light/", _type.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadLight :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Same as LoadLight, under Camera with the camera enum name.
    /// </summary>
    public GameObject LoadCamera(eCameraType _type)
    {
        tmpPath_ = Values.MakeString("Camera/", _type.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCamera :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        return Instantiate(_obj) as GameObject;
    }

    #endregion

    #region * Car

    #region * CarBody

    /// <summary>
    /// Loads a body and renames it to _name, replacing the "(Clone)" suffix Instantiate adds, so
    /// code matching bodies by name sees the plain name.
    /// </summary>
    public GameObject GetCarBody(string _name)
    {
        GameObject obj = LoadCarBody(_name);

        if (obj != null)
            obj.name = _name;

        return obj;
    }

    /// <summary>
    /// The bundle path is Car/Body plus the name. Bodies are not pooled, so each call loads and
    /// instantiates.
    /// </summary>
    private GameObject LoadCarBody(string _name)
    {
        tmpPath_ = Values.MakeString("Car/Body/", _name);
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCar :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Keeps its path in a local rather than tmpPath_ because the load spans frames, and other
    /// loaders may overwrite the field meanwhile. The outer yield waits for BundleMgr's coroutine
    /// to finish. The instance reaches the caller only through _callback, which is not called at
    /// all on failure. It keeps the name Instantiate gave it, unlike GetCarBody.
    /// </summary>
    public IEnumerator LoadCarBodyAsync(string _name, DelegateCallback<GameObject> _callback)
    {
        string _path = Values.MakeString("Car/Body/", _name);

        yield return StartCoroutine(BundleMgr.Ins.LoadAssetAsync(_path, (_request) =>
        {
            Object _obj = _request.GetAsset<Object>();
            if (_obj == null)
            {
                Debug.LogWarning("LoadCar :: Load Failed!!! :: " + _path);
                return;
            }

            BundleMgr.UnloadAssetBundle(_path, true);
            _callback(Instantiate(_obj) as GameObject);

        }));
    }

    /// <summary>
    /// Lets the CarController release its own state before destruction. Destroy takes effect at the
    /// end of the frame and also removes every child, so parts meant for the pools must be released
    /// from the body first.
    /// </summary>
    public void ReleaseCarBody(GameObject _car)
    {
        if (_car == null)
            return;

        CarController ctrl = _car.GetComponent<CarController>();

        if (ctrl != null)
        {
            ctrl.Release();
        }

        Destroy(_car);
    }

    #endregion  // CarBody

    #region * CarFrame
    /// <summary>
    /// Takes the first stored frame with a matching name out of the list and reactivates it.
    /// Otherwise it loads a new frame and names it so it can be matched once released. A fresh
    /// instance is not activated here and keeps its prefab's active state.
    /// </summary>
    public GameObject GetCarFrame(string _name)
    {
        GameObject obj = null;
        for (int i = 0; i < carFrameList_.Count; i++)
        {
            if (carFrameList_[i].name == _name)
            {
                obj = carFrameList_[i];
                break;
            }
        }

        if (obj != null)
        {
            carFrameList_.Remove(obj);

            obj.SetActive(true);
        }
        else
        {
            obj = LoadCarFrame(_name);

            if (obj == null)
                return null;

            obj.name = _name;
        }

        return obj;
    }

    /// <summary>
    /// The name is used as the whole bundle path, with no folder prefix; the car part loaders below
    /// do the same.
    /// </summary>
    private GameObject LoadCarFrame(string _name)
    {
        tmpPath_ = _name;
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCarFrame :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Stores the frame, inactive, under this manager. Past carListMax_, the entry at index 0, the
    /// oldest stored, is destroyed within this call. For example, with eight stored, a ninth
    /// release brings the count to 9 and removes the first. A frame that did not come from
    /// GetCarFrame is matched by whatever name it already has.
    /// </summary>
    public void ReleaseCarFrame(GameObject _obj)
    {
        carFrameList_.Add(_obj);
        _obj.transform.parent = trans_;
        _obj.SetActive(false);

        if (carFrameList_.Count > carListMax_)
        {
            GameObject obj = carFrameList_[0];
            carFrameList_.Remove(obj);
            DestroyImmediate(obj);
        }
    }
    #endregion  // CarFrame

    #region * CarOperation
    /// <summary>
    /// Same name-matched reuse as GetCarFrame; only reused objects are reactivated.
    /// </summary>
    public GameObject GetCarOperation(string _name)
    {
        GameObject obj = null;
        for (int i = 0; i < carOperationList_.Count; i++)
        {
            if (carOperationList_[i].name == _name)
            {
                obj = carOperationList_[i];
                break;
            }
        }

        if (obj != null)
        {
            carOperationList_.Remove(obj);
            obj.SetActive(true);
        }
        else
        {
            obj = LoadCarOperation(_name);

            if (obj == null)
                return null;

            obj.name = _name;
        }

        return obj;
    }

    private GameObject LoadCarOperation(string _name)
    {
        tmpPath_ = _name;
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCarOperation :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Same bounded list as ReleaseCarFrame, oldest destroyed once the count passes carListMax_.
    /// </summary>
    public void ReleaseCarOperation(GameObject _obj)
    {
        carOperationList_.Add(_obj);
        _obj.transform.parent = trans_;
        _obj.SetActive(false);

        if (carOperationList_.Count > carListMax_)
        {
            GameObject obj = carOperationList_[0];
            carOperationList_.Remove(obj);
            DestroyImmediate(obj);
        }
    }
    #endregion  // Operation

    #region * CarControl
    /// <summary>
    /// Unlike the frame and operation getters, activates the object in both cases, so a new control
    /// starts active even if its prefab was saved inactive.
    /// </summary>
    public GameObject GetCarControl(string _name)
    {
        GameObject obj = null;
        for (int i = 0; i < carControlList_.Count; i++)
        {
            if (carControlList_[i].name == _name)
            {
                obj = carControlList_[i];
                break;
            }
        }

        if (obj != null)
        {
            carControlList_.Remove(obj);
        }
        else
        {
            obj = LoadCarControl(_name);

            if (obj == null)
                return null;

            obj.name = _name;
        }

        obj.SetActive(true);

        return obj;
    }

    private GameObject LoadCarControl(string _name)
    {
        tmpPath_ = _name;
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCarControl :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Same bounded list as ReleaseCarFrame.
    /// </summary>
    public void ReleaseCarControl(GameObject _obj)
    {
        carControlList_.Add(_obj);
        _obj.transform.parent = trans_;
        _obj.SetActive(false);

        if (carControlList_.Count > carListMax_)
        {
            GameObject obj = carControlList_[0];
            carControlList_.Remove(obj);
            DestroyImmediate(obj);
        }
    }
    #endregion  // CarControl

    #region * CarWheel
    /// <summary>
    /// Same as GetCarControl: reused or new, the wheel is activated before it is returned.
    /// </summary>
    public GameObject GetCarWheel(string _name)
    {
        GameObject obj = null;
        for (int i = 0; i < carWheelList_.Count; i++)
        {
            if (carWheelList_[i].name == _name)
            {
                obj = carWheelList_[i];
                break;
            }
        }

        if (obj != null)
        {
            carWheelList_.Remove(obj);
        }
        else
        {
            obj = LoadCarWheel(_name);

            if (obj == null)
                return null;

            obj.name = _name;
        }

        obj.SetActive(true);
        return obj;
    }

    private GameObject LoadCarWheel(string _name)
    {
        tmpPath_ = _name;
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCarWheel :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return Instantiate(_obj) as GameObject;
    }

    /// <summary>
    /// Same bounded list as ReleaseCarFrame.
    /// </summary>
    public void ReleaseCarWheel(GameObject _obj)
    {
        carWheelList_.Add(_obj);
        _obj.transform.parent = trans_;
        _obj.SetActive(false);

        if (carWheelList_.Count > carListMax_)
        {
            GameObject obj = carWheelList_[0];
            carWheelList_.Remove(obj);
            DestroyImmediate(obj);
        }
    }
    #endregion  // CarWheel

    #region * Asset
    /// <summary>
    /// The bundle path gets a .dat suffix, and the asset inside it is picked by _name with a
    /// Texture type filter. The texture itself is returned, and the bundle is unloaded with false,
    /// as for the minimap.
    /// </summary>
    public Texture LoadLimitIcon(string _name)
    {
        tmpPath_ = Values.MakeString("Car/LimitIcon/", _name, ".dat");
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_, _name, typeof(Texture));

        if (_obj == null)
        {
            Debug.LogWarning("LoadLimitIcon :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, false);
        return _obj as Texture;
    }

    /// <summary>
    /// Drops the last three characters of _name to find the bundle, while the full name picks the
    /// material inside it. For example, "Body_01" gives "Body" and the bundle
    /// Car/Materials/Body.dat. A name shorter than three characters makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ProceduralMaterial LoadMaterial(string _name)
    {
        tmpPath_ = Values.MakeString("Car/Materials/", _name.Substring(0, _name.Length - 3), ".dat");
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_, _name, typeof(ProceduralMaterial));

        if (_obj == null)
        {
            Debug.LogWarning("LoadMaterial :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return _obj as ProceduralMaterial;
    }

    /// <summary>
    /// All tire materials share one bundle; _name picks which one is returned.
    /// </summary>
    public ProceduralMaterial LoadTireMaterial(string _name)
    {
        tmpPath_ = Values.MakeString("Car/Materials/Tire.dat");
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_, _name, typeof(ProceduralMaterial));

        if (_obj == null)
        {
            Debug.LogWarning("LoadTireMaterial :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        BundleMgr.UnloadAssetBundle(tmpPath_, true);
        return _obj as ProceduralMaterial;
    }
    #endregion  // Asset

    #endregion  // Car

    #region * Image

    /// <summary>
    /// Cached Resources texture, returned as the shared asset. The direct cast throws
    /// InvalidCastException if the asset at that path is not a Texture, where as would give null.
    /// </summary>
    public Texture LoadCharImg(eCharName _name)
    {
        tmpPath_ = Values.MakeString("UI/CharImg/", _name.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCharImg :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        return (Texture)_obj;
    }

    /// <summary>
    /// Same as LoadCharImg, with an img_big_ prefix in the same folder.
    /// </summary>
    public Texture LoadBigCharImg(eCharName _name)
    {
        tmpPath_ = Values.MakeString("UI/CharImg/img_big_", _name.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadBigCharImg :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        return (Texture)_obj;
    }

    /// <summary>
    /// Same as LoadCharImg, from UI/CharIcon with an Icon_ prefix.
    /// </summary>
    public Texture LoadCharIcon(eCharName _name)
    {
        tmpPath_ = Values.MakeString("UI/CharIcon/Icon_", _name.ToString());
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadCharIcon :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        return (Texture)_obj;
    }
    #endregion

    #region * ChapterSelect

    /// <summary>
    /// Each call instantiates one chapter item from the cached prefab and returns its uChapter, or
    /// null if the prefab lacks that component.
    /// </summary>
    public uChapter LoadChapterPage()
    {
        tmpPath_ = Values.MakeString("UI/ChapterSelect/ChapterItem");
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadChapterPage :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        GameObject obj = Instantiate(_obj) as GameObject;
        return obj.GetComponent<uChapter>();
    }

    #endregion

    #region * Sound

    /// <summary>
    /// Every track shares the bundle sound/bgm.dat; _name selects the clip with an AudioClip type
    /// filter.
    /// </summary>
    public AudioClip LoadBGM(string _name)
    {
        tmpPath_ = "sound/bgm.dat";
        Object _obj = BundleMgr.Ins.LoadAsset(tmpPath_, _name, typeof(AudioClip));

        if (_obj == null)
        {
            Debug.LogWarning("LoadBGM :: Load Failed!!! :: " + tmpPath_);
            return null;
        }
        // The clip is played as it is, not instantiated, so its bundle goes without its assets.
        BundleMgr.UnloadAssetBundle(tmpPath_, false);
        return _obj as AudioClip;
    }

    /// <summary>
    /// Cached Resources prefab; each call returns a new instance.
    /// </summary>
    public GameObject LoadTutorialObj()
    {
        tmpPath_ = Values.MakeString("Map/Tutorial/Tutorial_Guide_Obj");
        Object _obj = LoadRes(tmpPath_);

        if (_obj == null)
        {
            Debug.LogWarning("LoadTutorialObj :: Load Failed!!! :: " + tmpPath_);
            return null;
        }

        return Instantiate(_obj) as GameObject;
    }
    #endregion
    #endregion
}
