using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Revolt3;

/// <summary>
/// Owns the scene cameras loaded from Resources ("Camera/<eCameraType>"), one active at a time.
/// In a race the camera's platform follows the local player's car; during the fly-through it rides
/// each camera path instead: curve 0 of the path is the camera's way, curve 1 (when there is one)
/// the points it looks at, else it looks at the local player's grid slot.
/// </summary>
public class CameraManager : MonoBehaviour
{
    [SerializeField] private float camSceneSpeed_ = 20.0f;      // metres per second along a camera path
    [SerializeField] private float camSceneMinTime_ = 2.0f;     // seconds a camera path lasts at least

    private eCameraType curType_ = eCameraType.CT_NONE;
    private GameObject curCameraObj_ = null;
    private Dictionary<eCameraType, GameObject> cameraDic_ = new Dictionary<eCameraType, GameObject>();

    private static CameraManager instance_ = null;
    public static CameraManager Instance { get { return instance_; } }

    private void Awake()
    {
        instance_ = this;
    }

    private CameraPlatformBase Platform
    {
        get { return curCameraObj_ != null ? curCameraObj_.GetComponent<CameraPlatformBase>() : null; }
    }

    public void ChangeCamera(eCameraType _type)
    {
        if (_type == eCameraType.CT_NONE)
        {
            foreach (KeyValuePair<eCameraType, GameObject> _dic in cameraDic_)
            {
                _dic.Value.SetActive(false);
            }
            curType_ = eCameraType.CT_NONE;
            curCameraObj_ = null;
            return;
        }

        if (!cameraDic_.ContainsKey(_type))
        {
            GameObject _camera = ResourceManager.Instance.LoadCamera(_type);
            if (_camera == null)
            {
                return;
            }
            _camera.transform.parent = transform;
            cameraDic_.Add(_type, _camera);
        }

        foreach (KeyValuePair<eCameraType, GameObject> _dic in cameraDic_)
        {
            _dic.Value.SetActive(_dic.Key == _type);
        }

        curType_ = _type;
        curCameraObj_ = cameraDic_[_type];
    }

    /// <summary>
    /// The race camera behind the local player's car, as at the start of a race.
    /// </summary>
    public void Init()
    {
        if (curType_ == eCameraType.CT_NONE)
        {
            ChangeCamera(eCameraType.CT_RACE_SPLINE);
        }

        CameraPlatformBase platform = Platform;
        if (platform != null)
        {
            platform.SetTarget(PlayerManager.Instance.LocalPlayer);
        }
    }

    /// <summary>
    /// The camera button: the next race view.
    /// </summary>
    public void ChangeRaceCamera()
    {
        CameraPlatformBase platform = Platform;
        if (platform != null)
        {
            platform.NextView();
        }
    }

    /// <summary>
    /// Moves the camera along one camera path over its time (its length at camSceneSpeed_), then
    /// gives the camera back to the race.
    /// </summary>
    public IEnumerator CameraSceneBegin(MegaShape _shape)
    {
        CameraPlatformBase platform = Platform;
        if (platform == null || _shape == null || _shape.CurveCount == 0)
        {
            yield break;
        }

        platform.SetTarget(null);

        Transform camTrans = curCameraObj_.transform;
        Transform grid = MapManager.Instance.GetStartLineTrans(MapManager.Instance.LocalPlayerStartLine);
        float time = Mathf.Max(_shape.GetCurveLength(0) / camSceneSpeed_, camSceneMinTime_);
        float elapsed = 0.0f;

        while (true)
        {
            float rate = Mathf.Clamp01(elapsed / time);
            Vector3 pos = _shape.InterpCurve3D(0, rate, true);
            Vector3 look = _shape.CurveCount > 1 ? _shape.InterpCurve3D(1, rate, true) : (grid != null ? grid.position : pos + camTrans.forward);

            camTrans.position = pos;
            if ((look - pos).sqrMagnitude > 0.0001f)
            {
                camTrans.rotation = Quaternion.LookRotation(look - pos);
            }

            if (rate >= 1.0f)
            {
                break;
            }

            yield return null;
            elapsed += Time.deltaTime;
        }

        CameraSceneEnd();
    }

    /// <summary>
    /// Ends the fly-through (also when it is skipped): the camera follows the local player again.
    /// </summary>
    public void CameraSceneEnd()
    {
        CameraPlatformBase platform = Platform;
        if (platform != null && PlayerManager.Instance != null)
        {
            platform.SetTarget(PlayerManager.Instance.LocalPlayer);
        }
    }
}
