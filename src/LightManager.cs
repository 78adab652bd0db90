/*
 * Keeps one light effect object per eLightType as children of this object. Each is loaded from
 * ResourceManager the first time it is requested and cached in lightDic_. ChangeLight shows the
 * requested light and hides the rest. Awake makes the most recently awakened instance the static
 * accessor.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightManager : MonoBehaviour
{
    private eLightType curLight_ = eLightType.LT_NONE;
    private GameObject curLightObj_ = null;

    private Dictionary<eLightType, GameObject> lightDic_ = new Dictionary<eLightType, GameObject>();

    private static LightManager instance_ = null;
    public static LightManager Intance
    {
        get
        {
            return instance_;
        }
    }


    private void Awake()
    {
        instance_ = this;
    }

    public void ChangeLight(eLightType _type)
    {
        // Asking again for the current type only re-activates its cached object.
        if (curLight_.Equals(_type))
        {
            if (curLightObj_ != null)
            {
                curLightObj_.SetActive(true);
            }
            return;
        }

        //end 기본라이트로 가는 것.
        switch (_type)
        {
            case eLightType.LT_NONE:
                {
                    // LT_NONE hides every cached light but leaves curLight_ and curLightObj_
                    // unchanged. A later call with the previous type therefore just re-activates
                    // that object.
                    foreach(KeyValuePair<eLightType, GameObject> _dic in lightDic_)
                    {
                        _dic.Value.SetActive(false);
                    }
                }
                break;
            default:
                {
                    // Each type is loaded only once, and later calls reuse the cached object.
                    if(!lightDic_.ContainsKey(_type))
                    {
                        GameObject _lightEff = ResourceManager.Instance.LoadLight(_type);
                        _lightEff.transform.parent = transform;
                        lightDic_.Add(_type, _lightEff);
                    }

                    foreach (KeyValuePair<eLightType, GameObject> _dic in lightDic_)
                    {
                        if (_dic.Key == _type)
                        {
                            _dic.Value.SetActive(true);
                        }
                        else
                        {
                            _dic.Value.SetActive(false);
                        }
                    }

                    curLightObj_ = lightDic_[_type];
                    curLight_ = _type;
                }
                break;
        }
    }
}
