/*
 * Shows and hides a friend detail panel. Open writes the friend's nickname, activates the panel
 * and hands the friend to the user info item. Close does nothing while the panel is already
 * hidden; otherwise it refreshes the scroll panel's anchors before deactivating the panel.
 */
using UnityEngine;
using Revolt3;


namespace UISystem.Lobby
{
    public class uFriendInfo : MonoBehaviour
    {
        [SerializeField] GameObject     gameObj_;
        [SerializeField] UISprite       bg_;

        [SerializeField] private UIScrollView   scrollView_      ;
        [SerializeField] private UIScrollBar    scrollBar_      ;

        [SerializeField] private UILabel        labFriendName_  ;
        [SerializeField] private uUserInfoItem FriendInfo;

        /// <summary>
        /// Reads activeSelf, so it reports true even when a parent object is inactive.
        /// </summary>
        public bool isOpen_ { get { return gameObj_.activeSelf; } }


        private void Awake()
        {
        }

        private void Update()
        {
        }

        public void SetFriendInfo()
        {
            Debug.Log("친구 정보만 Change!");
        }

        #region 정보창 Open / Close

        public void Open(Revolt3.User.Data.Friend _Friend)
        {
            labFriendName_.text = _Friend.DescInfo_.nickname;
            gameObj_.SetActive(true);
            FriendInfo.Set(_Friend);
        }

        public void Close()
        {
            if(!gameObj_.activeSelf)
                return;

            scrollView_.panel.UpdateAnchors();
            gameObj_.SetActive(false);
        }

        #endregion
    }
}
