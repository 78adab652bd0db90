using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyData.Data;
using Revolt3;
using Revolt3.Mode;

/// <summary>
/// Holds the loaded track: its path (a closed MegaShape, curve 0 the main line, fraction 0 at the
/// start line), the starting grid, the fly-through camera paths and the track objects. Every
/// loaded root is parented under this object, so RemoveAll clears the whole track.
/// Bundle asset names are built from the track table as "<MapName>_<TrackLength>" with the
/// table's direction, e.g. "Map/Path/TownAlley_Short_Normal".
/// </summary>
public class MapManager : MonoBehaviour
{
    #region * Value
    private Transform trans_ = null;
    private RV3_TrackTable curTrackTable_ = null;

    private MegaShape mapPath_ = null;
    private StartLine startLine_ = null;
    private MegaShape camShape_ = null;
    private List<MegaShape> camPathList_ = new List<MegaShape>();

    private List<GameObject> rootList_ = new List<GameObject>();
    private List<GameObject> mapObjList_ = new List<GameObject>();

    private int playerShortPath_ = 0;
    #endregion

    private static MapManager instance_ = null;
    public static MapManager Instance { get { return instance_; } }

    private void Awake()
    {
        instance_ = this;
        trans_ = transform;
    }

    #region * Property
    /// <summary>
    /// Grid line of the local player's car, set by CarManager when it places the car.
    /// </summary>
    public int LocalPlayerStartLine { get; set; }

    /// <summary>
    /// The track path the cars drive along.
    /// </summary>
    public MegaShape MapPath { get { return mapPath_; } }

    /// <summary>
    /// Curve of the track path with the shortest length, the line the auto race keeps to.
    /// </summary>
    public int PlayerShortPath { get { return playerShortPath_; } }

    /// <summary>
    /// The first fly-through camera path, or null when the track has none.
    /// </summary>
    public MegaShape GetCamShape { get { return camShape_; } }
    #endregion

    #region * Load
    public IEnumerator LoadTerrain(int _trackID, ePlayType _raceMode, eGameMode _gameMode, int _stageID, bool _isTutorial)
    {
        RemoveAll();

        curTrackTable_ = DataManager.GetRV3_TrackTable(_trackID);
        if (curTrackTable_ == null)
        {
            Debug.LogError("LoadTerrain :: no track " + _trackID);
            yield break;
        }

        string pathName = Values.MakeString(curTrackTable_.MapName.ToString(), "_", curTrackTable_.TrackLength.ToString());
        eDirectionType direction = curTrackTable_.Direction;

        // Path
        mapPath_ = ResourceManager.Instance.LoadMapPath(pathName, direction);
        if (mapPath_ != null)
        {
            AddRoot(mapPath_.transform.root.gameObject);

            playerShortPath_ = 0;
            for (int i = 1; i < mapPath_.CurveCount; ++i)
            {
                if (mapPath_.GetCurveLength(i) < mapPath_.GetCurveLength(playerShortPath_))
                    playerShortPath_ = i;
            }
        }
        yield return null;

        // Start line
        startLine_ = ResourceManager.Instance.LoadStartLine(pathName, direction);
        if (startLine_ != null)
        {
            AddRoot(startLine_.transform.root.gameObject);
        }
        yield return null;

        // Camera paths, for the number of cars on the grid when it is known here.
        int carCount = 0;
        switch (_gameMode)
        {
            case eGameMode.CAMPAIGN:
            case eGameMode.LIMIT:
                carCount = CarManager.Instance.GetCarCountInStage(_stageID);
                break;
            case eGameMode.MULTIPLAY:
                carCount = MultiMgr.Instance.UserList.Count;
                break;
        }

        camShape_ = ResourceManager.Instance.LoadMapCamPath(pathName, direction, carCount);
        if (camShape_ != null)
        {
            Transform camRoot = camShape_.transform.root;
            AddRoot(camRoot.gameObject);
            camPathList_.AddRange(camRoot.GetComponentsInChildren<MegaShape>(true));
            SetActiveCamPathChild(false);
        }
        yield return null;

        // Track objects
        AddMapObj(ResourceManager.Instance.LoadTrackSign(pathName, direction));
        if (_raceMode == ePlayType.Item)
        {
            AddMapObj(ResourceManager.Instance.LoadItemObj(pathName, direction));
        }
        if (_isTutorial)
        {
            AddMapObj(ResourceManager.Instance.LoadTutorialObj());
        }
        yield return null;
    }

    void AddRoot(GameObject _root)
    {
        _root.transform.parent = trans_;
        rootList_.Add(_root);
    }

    void AddMapObj(GameObject _obj)
    {
        if (_obj == null)
            return;

        AddRoot(_obj);
        mapObjList_.Add(_obj);
    }
    #endregion

    #region * Track
    public RV3_TrackTable GetCurTrackTable()
    {
        return curTrackTable_;
    }

    public Transform GetStartLineTrans(int _line)
    {
        if (startLine_ == null)
        {
            Debug.LogWarning("GetStartLineTrans :: no start line");
            return null;
        }
        return startLine_.GetLine(_line);
    }

    /// <summary>
    /// Puts the track objects back as they were at load (objects taken during the race come back).
    /// </summary>
    public void InitMapObject()
    {
        for (int i = 0; i < mapObjList_.Count; ++i)
        {
            mapObjList_[i].SetActive(true);
            foreach (Transform child in mapObjList_[i].transform)
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    public void RemoveAll()
    {
        for (int i = 0; i < rootList_.Count; ++i)
        {
            if (rootList_[i] != null)
                Destroy(rootList_[i]);
        }
        rootList_.Clear();
        mapObjList_.Clear();
        camPathList_.Clear();

        curTrackTable_ = null;
        mapPath_ = null;
        startLine_ = null;
        camShape_ = null;
        playerShortPath_ = 0;
        LocalPlayerStartLine = 0;
    }
    #endregion

    #region * Camera path
    public int GetCamPathCount()
    {
        return camPathList_.Count;
    }

    public MegaShape GetCamPathMegaShape(int _index)
    {
        if (_index < 0 || _index >= camPathList_.Count)
            return null;

        return camPathList_[_index];
    }

    public void SetActiveCamPathChild(bool _active)
    {
        for (int i = 0; i < camPathList_.Count; ++i)
        {
            camPathList_[i].gameObject.SetActive(_active);
        }
    }
    #endregion
}
