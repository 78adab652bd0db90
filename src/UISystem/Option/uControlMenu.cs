/*
 * Builds and drives the control-scheme list. Init wires the acceleration-hold and assistance
 * toggles to the saved control options, gives each uControlItem its type, lays out the grid and
 * then shows the saved selection. All selection goes through SelectType, which keeps the stored
 * option, the item highlights and the toggles in step. CenterOn scrolls the chosen item into the
 * middle of the clipped panel.
 */
using UnityEngine;
using Revolt3;
using Revolt3.User;

namespace UISystem.Option
{
    public class uControlMenu : MonoBehaviour
    {
        [SerializeField] private UIPanel panelScroll_;
        [SerializeField] private UIPanel panelArrow_;
        [SerializeField] private UIScrollView scrollView_;
        [SerializeField] private UIGrid grid_;
        /// <summary>
        /// Entry n is set up as ControlInfo.TYPE n and is later looked up by the stored type, so
        /// the array order must match the enum order.
        /// </summary>
        [SerializeField] private uControlItem[] item_ = new uControlItem[(int)ControlInfo.TYPE.Num];
        [SerializeField] private uBarToggle btnAccHold_;
        [SerializeField] private uBarToggle btnAssist_;

        [SerializeField] private GameObject goMobile;
        [SerializeField] private GameObject goTV;
        [SerializeField] private GameObject goWeb;

        private bool init_ = false;

        public void Init()
        {
            btnAccHold_.Init(new DelegateBool(SetAccHold));
            btnAssist_.Init(new DelegateBool(SetAssist));

            int depth = GetComponentInParent<UIPanel>().depth;

            // The scroll panel sits one step and the arrow panel two steps above the parent panel,
            // so the arrows draw over the list and both draw over the parent.
            panelScroll_.depth = depth + 1;
            panelArrow_.depth = depth + 2;

            for (int n = 0; n < item_.Length; ++n)
            {
                item_[n].Set((ControlInfo.TYPE)n, scrollView_, this);
            }

            grid_.Reposition();

            goMobile.SetActive(true);
            goTV.SetActive(false);
            goWeb.SetActive(false);

            init_ = true;

            // OnEnable returns early until init_ is set, so the first enable does nothing and Init
            // replays it here.
            OnEnable();
        }

        void OnEnable()
        {
            if (init_ == false) return;

            SelectType(GameManager.Instance.OptionInfo.Control.Type);
            CenterOn(item_[(int)GameManager.Instance.OptionInfo.Control.Type].GetTransform());
        }

        void SetAccHold(bool _state)
        {
            GameManager.Instance.OptionInfo.Control.IsAccHold = _state;
        }

        void SetAssist(bool _state)
        {
            GameManager.Instance.OptionInfo.Control.IsAssistance = _state;
        }

        void CenterOn(Transform target)
        {
            Vector3[] corners = panelScroll_.worldCorners;
            // Corners 0 and 2 are opposite corners of the panel, so their midpoint is its center.
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

            Transform panelTrans = panelScroll_.cachedTransform;

            Vector3 pickingPoint = panelTrans.InverseTransformPoint(target.position);
            Vector3 centerPos = panelTrans.InverseTransformPoint(panelCenter);

            Vector3 localOffset = pickingPoint - centerPos;

            if (!scrollView_.canMoveHorizontally)
            {
                localOffset.x = 0;
            }
            if (!scrollView_.canMoveVertically)
            {
                localOffset.y = 0;
            }

            localOffset.z = 0f;

            Vector3 pos = panelTrans.localPosition - localOffset;
            panelTrans.localPosition = pos;
            
            // The panel is moved and clipOffset is set to the negated position, which keeps the
            // clip window in place while the content shifts. For example, a panel at x = 0 with
            // the target 120 units right of center moves to x = -120, and clipOffset.x becomes
            // 120.
            panelScroll_.clipOffset = pos * -1;

            grid_.ConstrainWithinPanel();
        }

        public void SelectType(ControlInfo.TYPE _type)
        {
            // The previous type must be read and unselected before it is overwritten; selecting
            // the type already stored ends with it selected.
            item_[(int)GameManager.Instance.OptionInfo.Control.Type].Select(false);

            GameManager.Instance.OptionInfo.Control.Type = _type;

            item_[(int)_type].Select(true);

            // The hold toggle follows the new scheme's autoAccHold_, while assistance is restored
            // from the saved option.
            btnAccHold_.SetAuto(item_[(int)_type].autoAccHold_);
            btnAssist_.Set(GameManager.Instance.OptionInfo.Control.IsAssistance, false);
        }

        public void Release()
        {
            scrollView_ = null;

            grid_ = null;

            item_ = null;

            btnAccHold_ = null;

            btnAssist_ = null;
        }

        void OnDestroy()
        {
            Release();
        }
    }
}
