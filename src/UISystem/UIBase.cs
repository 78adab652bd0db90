/*
 * Abstract MonoBehaviour base shared by main and sub UIs. It shows or hides its own GameObject and
 * can move itself under a new parent with a reset local transform, caching the GameObject and
 * Transform on first use. The open, close and reopen hooks are coroutines that by default only
 * wait one frame. Subclasses override these hooks and the close-button, escape, hide-parent and
 * destroy-at-close choices. The serialized focus fields hold button focus settings.
 */
using SystemAccessSpace;
using UnityEngine;
using System.Collections;


namespace UISystem
{
    public abstract class UIBase : MonoBehaviour
    {
        public void EnableUI()
        {
            if( go_ == null )
            {
                go_ = this.gameObject;
            }
            go_.SetActive( true );
        }

        public void DisableUI()
        {
            if( go_ == null )
            {
                go_ = this.gameObject;
            }
            go_.SetActive( false );
        }

        public virtual IEnumerator OnOpen(UIValueBase _value)
        {
            yield return null;
        }

        public virtual IEnumerator OnClose()
        {
            yield return null;
        }

        public virtual IEnumerator OnReopen()
        {
            yield return null;
        }

        public virtual bool IsHideParentUI()
        {
            return false;
        }

        public void SetParent(Transform _parent)
        {
            if( trans_ == null )
            {
                trans_ = this.gameObject.transform;
            }
            // The parent is set first, then the local transform is reset, so the UI sits at the
            // parent's origin with no rotation and unit scale.
            trans_.parent        =   _parent;

            trans_.localPosition =Values.vector3Zero_;
            trans_.localRotation =Values.rotateZero_;
            trans_.localScale    =Values.vector3One_;

        }

        public virtual bool IsDestroyAtClose()
        {
            return true;
        }

        public virtual void OnBtnClose()
        {

        }

        public virtual void OnKeyEscape()
        {
            // Nothing to do.
        }

        /// <summary>
        /// Wraps a private flag that starts false; nothing in this class reads it.
        /// </summary>
        public bool bStvInitCtrlManually{
            get{
                return stv_bInitCtrlManually;
            }
            set{
                stv_bInitCtrlManually = value;
            }
        }

        protected UIBase() : base(){

        }



        [SerializeField]
        public bool stv_allowFocusRotate = true;
        [SerializeField]
        public Transform[] stv_focusBtn = null;
        [SerializeField]
        public int stv_initFocusIndex = 0;
        private bool stv_bInitCtrlManually = false;

        private GameObject go_ = null;
        private Transform trans_ = null;


    }

}
