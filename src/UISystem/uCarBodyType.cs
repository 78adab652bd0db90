/*
 * Colours a body-type badge: Init picks a background colour and an icon sprite name for Buggy or
 * Monster, and treats every other body type as on-road. Disable greys only the background and
 * leaves the icon as it was.
 */
using UnityEngine;
using Data = MyData.Data;

namespace UISystem
{
    public class uCarBodyType : MonoBehaviour
    {
        #region SerializeField
        [SerializeField]
        UISprite iconBg_;

        [SerializeField]
        UISprite iconValue_;
        #endregion

        Color colorBuggy_ = new Color32(0xCB, 0x8F, 0x00, 0xFF);

        Color colorMonster_ = new Color32(0x09, 0xE3, 0x4E, 0xFF);

        Color colorOnroad_ = new Color32(0xAB, 0xEA, 0x01, 0xFF);

        Color colorOff_ = new Color32(0x60, 0x60, 0x60, 0xFF);
        public void Init(Data.eBodyType _type)
        {
            // Each sprite name is built by Values.MakeString from this prefix and a per-type
            // suffix, and the suffixes differ in casing, such as "buggy" against "Monster".
            string iconStr = "name_";
            if (_type == Data.eBodyType.Buggy)
            {
                iconBg_.color = colorBuggy_;
                iconValue_.spriteName = Values.MakeString(iconStr, "buggy");
            }
            else if (_type == Data.eBodyType.Monster)
            {
                iconBg_.color = colorMonster_;
                iconValue_.spriteName = Values.MakeString(iconStr, "Monster");
            }
            else
            {
                iconBg_.color = colorOnroad_;
                iconValue_.spriteName = Values.MakeString(iconStr, "on-road");
            }
        }

        public void Disable()
        {
            iconBg_.color = colorOff_;
        }
    }
}
