/*
 * Fills in one entry of the control-scheme list. Set is called once by the owning uControlMenu: it
 * stores the scheme type, spawns the type's preview prefab under center_, and writes the localized
 * title, option tag and accelerate, brake and handling texts for that type. Select switches the
 * highlighted bar and check mark. OnClick_Item hands the type back to the menu, which decides the
 * selection. autoAccHold_ records whether the scheme accelerates on its own, so the menu can read
 * it when the item is selected.
 */
using UnityEngine;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.User;

namespace UISystem.Option
{
    public class uControlItem : MonoBehaviour
    {
        /// <summary>
        /// Serialized, but Set overwrites it with the type passed in, and that stored value is what
        /// OnClick_Item reports.
        /// </summary>
        [SerializeField] private ControlInfo.TYPE type_;
        [SerializeField] private Btn_NGUIEvent_ScrollView btn_;

        /// <summary>
        /// Select always sets these two bars opposite to each other, so after it runs exactly one
        /// of them is visible.
        /// </summary>
        [SerializeField] private GameObject objBarSelect_;
        [SerializeField] private GameObject objBarNormal_;

        [SerializeField] private GameObject objCheck_;

        [SerializeField] private uBoldLabel blabType_;

        /// <summary>
        /// Set hides this label, and only ButtonA (default tag) and the three _Flip types (flipped
        /// tag) turn it back on.
        /// </summary>
        [SerializeField] private UILabel labOption_;

        [SerializeField] private Transform center_;

        [SerializeField] private UILabel labAccValue_;
        [SerializeField] private UILabel labBrakeValue_;
        [SerializeField] private UILabel labHandleValue_;

        private uControlMenu parent_;

        /// <summary>
        /// Set makes this true only for ButtonA, ButtonD, TiltB and Sliding, the four types whose
        /// accelerate text is AccAuto; uControlMenu.SelectType reads it to drive the hold toggle.
        /// </summary>
        public bool autoAccHold_ { get; private set; }


        /// <summary>
        /// uControlMenu.SelectType calls this with false for the previously stored type and then
        /// true for the new one, so the check mark moves between items.
        /// </summary>
        public void Select(bool _select)
        {
            if (_select == true)
            {
                objBarSelect_.SetActive(true);
                objBarNormal_.SetActive(false);

                objCheck_.SetActive(true);
            }
            else
            {
                objBarSelect_.SetActive(false);
                objBarNormal_.SetActive(true);

                objCheck_.SetActive(false);
            }
        }

        /// <summary>
        /// Must run before OnClick_Item, because it sets parent_. A type that matches none of the
        /// branches below keeps the labels' existing text and the previous autoAccHold_.
        /// </summary>
        public void Set(ControlInfo.TYPE _type, UIScrollView _scrollView, uControlMenu _parent)
        {
            type_ = _type;

            btn_.ScrollView = _scrollView;

            parent_ = _parent;

            // Both start hidden so that only the branches that need the option tag turn it back
            // on; the check mark waits for Select(true).
            labOption_.cachedGameObject.SetActive(false);
            objCheck_.SetActive(false);

            // The enum is appended to the path by its member name, so each TYPE member needs a
            // resource whose name ends in that name, e.g. ButtonB_Flip.
            GameObject prefab = ResourceManager.Instance.LoadRes(ResourcePath.OptionControl + type_) as GameObject;

            Transform preview = Instantiate(prefab).transform;
            // After parenting, position and scale are reset so the preview sits at the center
            // anchor at unit scale, whatever transform the prefab was saved with.
            preview.parent = center_;
            preview.localPosition = Values.vector3Zero_;
            preview.localScale = Values.vector3One_;

            // Each flip variant reuses its base title, shows the flipped tag and swaps the left
            // and right sides. For example, ButtonB gives AccRight, BreakRight, HandlingLeft,
            // while ButtonB_Flip gives AccLeft, BreakLeft, HandlingRight.
            if (type_ == ControlInfo.TYPE.ButtonA)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.ButtonA));

                labOption_.text = GameManager.GetString(STR.Option_Default);
                labOption_.cachedGameObject.SetActive(true);

                labAccValue_.text = GameManager.GetString(STR.AccAuto);
                labBrakeValue_.text = GameManager.GetString(STR.BreakBoth);
                labHandleValue_.text = GameManager.GetString(STR.HandlingBoth);

                autoAccHold_ = true;
            }
            else if (type_ == ControlInfo.TYPE.ButtonB)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.ButtonB));

                labAccValue_.text = GameManager.GetString(STR.AccRight);
                labBrakeValue_.text = GameManager.GetString(STR.BreakRight);
                labHandleValue_.text = GameManager.GetString(STR.HandlingLeft);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.ButtonB_Flip)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.ButtonB));

                labOption_.text = GameManager.GetString(STR.Option_Flipped);
                labOption_.cachedGameObject.SetActive(true);

                labAccValue_.text = GameManager.GetString(STR.AccLeft);
                labBrakeValue_.text = GameManager.GetString(STR.BreakLeft);
                labHandleValue_.text = GameManager.GetString(STR.HandlingRight);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.ButtonC)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.ButtonC));

                labAccValue_.text = GameManager.GetString(STR.AccBoth);
                labBrakeValue_.text = GameManager.GetString(STR.BreakBoth);
                labHandleValue_.text = GameManager.GetString(STR.HandlingPanelAll);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.ButtonD)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.ButtonD));

                labAccValue_.text = GameManager.GetString(STR.AccAuto);
                labBrakeValue_.text = GameManager.GetString(STR.BreakBoth);
                labHandleValue_.text = GameManager.GetString(STR.HandlingPanelAll);

                autoAccHold_ = true;
            }
            else if (type_ == ControlInfo.TYPE.TiltA)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.TiltA));

                labAccValue_.text = GameManager.GetString(STR.AccRight);
                labBrakeValue_.text = GameManager.GetString(STR.BreakLeft);
                labHandleValue_.text = GameManager.GetString(STR.HandlingTilt);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.TiltA_Flip)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.TiltA));

                labOption_.text = GameManager.GetString(STR.Option_Flipped);
                labOption_.cachedGameObject.SetActive(true);

                labAccValue_.text = GameManager.GetString(STR.AccLeft);
                labBrakeValue_.text = GameManager.GetString(STR.BreakRight);
                labHandleValue_.text = GameManager.GetString(STR.HandlingTilt);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.TiltB)
            {
                blabType_.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.TiltB));

                labAccValue_.text = GameManager.GetString(STR.AccAuto);
                labBrakeValue_.text = GameManager.GetString(STR.BreakBoth);
                labHandleValue_.text = GameManager.GetString(STR.HandlingTilt);

                autoAccHold_ = true;
            }
            else if (type_ == ControlInfo.TYPE.Wheel)
            {
                // Wheel, Wheel_Flip and Sliding place the bold part at Front; every other type
                // uses End.
                blabType_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.Wheel));

                labAccValue_.text = GameManager.GetString(STR.AccRight);
                labBrakeValue_.text = GameManager.GetString(STR.BreakRight);
                labHandleValue_.text = GameManager.GetString(STR.HandlingWheelSliding);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.Wheel_Flip)
            {
                blabType_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.Wheel));

                labOption_.text = GameManager.GetString(STR.Option_Flipped);
                labOption_.cachedGameObject.SetActive(true);

                labAccValue_.text = GameManager.GetString(STR.AccLeft);
                labBrakeValue_.text = GameManager.GetString(STR.BreakLeft);
                labHandleValue_.text = GameManager.GetString(STR.HandlingWheelSliding);

                autoAccHold_ = false;
            }
            else if (type_ == ControlInfo.TYPE.Sliding)
            {
                blabType_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, GameManager.GetString(STR.Sliding));

                labAccValue_.text = GameManager.GetString(STR.AccAuto);
                labBrakeValue_.text = GameManager.GetString(STR.BreakBoth);
                labHandleValue_.text = GameManager.GetString(STR.HandlingCarSliding);

                autoAccHold_ = true;
            }

            // Runs after the title is set so that endPosX_ reflects it. The tag sits 8 units past
            // the end of the bold title, e.g. a title ending at x = 120 puts the tag at x = 128;
            // only x changes.
            Vector3 pos = labOption_.cachedTransform.localPosition;
            pos.x = blabType_.endPosX_ + 8f;
            labOption_.cachedTransform.localPosition = pos;
        }

        public Transform GetTransform()
        {
            return transform;
        }

        /// <summary>
        /// The item does not select itself; uControlMenu.SelectType stores the type and updates
        /// both the old and the new item.
        /// </summary>
        public void OnClick_Item()
        {
            parent_.SelectType(type_);
        }

        /// <summary>
        /// Clears every serialized object reference; parent_ and type_ are left as they are.
        /// </summary>
        public void Release()
        {
            btn_ = null;

            objBarSelect_ = null;
            objBarNormal_ = null;

            objCheck_ = null;

            blabType_ = null;

            labOption_ = null;

            center_ = null;

            labAccValue_ = null;
            labBrakeValue_ = null;
            labHandleValue_ = null;
        }

        void OnDestroy()
        {
            Release();
        }
    }
}
