using UnityEngine;
using MyData.Data;

namespace Revolt3.Track
{
    public enum eGroundEffectType
    {
        ASPHALT = 0,
        DIRT,
    }

    /// <summary>
    /// Sits on a ground object of the track: its surface type and the wheel particle prefabs per body
    /// type (arrays indexed by eBodyType; a missing entry gives no effect).
    /// </summary>
    public class GroundMaterial : MonoBehaviour
    {
        [SerializeField] private eGroundEffectType groundEffectType_ = eGroundEffectType.ASPHALT;
        [SerializeField] private GameObject[] frontWheelEffects_ = new GameObject[0];
        [SerializeField] private GameObject[] rearWheelEffects_ = new GameObject[0];

        public eGroundEffectType GroundEffectType { get { return groundEffectType_; } }

        public GameObject GetFrontWheelEffect(eBodyType _type)
        {
            return Get(frontWheelEffects_, _type);
        }

        public GameObject GetRearWheelEffect(eBodyType _type)
        {
            return Get(rearWheelEffects_, _type);
        }

        public string GetFrontWheelEffectName(eBodyType _type)
        {
            GameObject obj = GetFrontWheelEffect(_type);
            return obj != null ? obj.name : string.Empty;
        }

        public string GetRearWheelEffectName(eBodyType _type)
        {
            GameObject obj = GetRearWheelEffect(_type);
            return obj != null ? obj.name : string.Empty;
        }

        GameObject Get(GameObject[] _effects, eBodyType _type)
        {
            int index = (int)_type;
            return index < _effects.Length ? _effects[index] : null;
        }
    }
}
