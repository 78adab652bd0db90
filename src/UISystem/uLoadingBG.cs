/*
 * Sets the loading screen background by track type: the onroad texture for Onroad, the offroad
 * texture for every other value.
 */
using MyData.Data;
using UnityEngine;

namespace UISystem
{
    public class uLoadingBG : MonoBehaviour
    {
        [SerializeField] private UITexture texBG_;
        [SerializeField] private Texture    onroadBG_;
        [SerializeField] private Texture    offroadBG_;

        public void Set(eTrackType _trackType)
        {
            if(_trackType == eTrackType.Onroad)
                texBG_.mainTexture = onroadBG_;
            else
                texBG_.mainTexture = offroadBG_;
        }
    }
}
