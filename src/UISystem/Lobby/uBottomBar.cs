/*
 * Drives the lobby's bottom menu bar. Init highlights the tab that matches the current main UI,
 * then refreshes the car count and the cargo and upgrade "new" badges. The customize badge changes
 * only through SetNewCustomize, called from outside. The click handlers open the lobby, upgrade
 * and customize main UIs or the cargo and mode select sub popups, and every one except the lobby
 * handler first sends an analytics campaign entry.
 */
using UnityEngine;

namespace UISystem.Lobby
{
    public class uBottomBar : MonoBehaviour
    {
        [SerializeField] private UILabel    labCargo_;
        [SerializeField] private UILabel    labCargoCount_;
        [SerializeField] private UILabel    labCustomize_;
        [SerializeField] private UILabel    labUpgrade_;
        [SerializeField] private UILabel    labModeSelect_;

        [SerializeField] private GameObject objNewCargo_;
        [SerializeField] private GameObject objNewCustomize_;
        [SerializeField] private GameObject objNewUpgrade_;
        [SerializeField] private GameObject objNewRace_;

        /// <summary>
        /// Highlight sprites indexed 0 for lobby, 1 for upgrade and 2 for customize, matching the
        /// choices in Init.
        /// </summary>
        [SerializeField] private UISprite[] iconSelect_;

        private void Start()
        {
        }

        public void Init()
        {
            // Any other main UI type leaves the highlight sprites as they were.
            if(UIManager.Instance.GetCurMainUIType() == eMainUI.MU_LOBBY)
                SetIconSelect(0);
            else if(UIManager.Instance.GetCurMainUIType() == eMainUI.MU_UPGRADE)
                SetIconSelect(1);
            else if(UIManager.Instance.GetCurMainUIType() == eMainUI.MU_CUSTOMIZE)
                SetIconSelect(2);

            SetCarCount();
            SetNewCargo();
            SetNewUpgrade();
        }

        public void SetCarCount()
        {
            // The "00" format pads to at least two digits, so 7 shows as "07" while 123 stays
            // "123".
            labCargoCount_.text = Revolt3.User.Data.Instance.MyCarCount.ToString("00");
        }

        public void SetNewCargo()
        {
            // The cargo badge mirrors uUpgrade.CheckUpgradeCars on every call.
            objNewCargo_.SetActive(uUpgrade.CheckUpgradeCars());
        }

        /// <summary>
        /// Init never touches this badge, so it shows only when a caller sets it.
        /// </summary>
        public void SetNewCustomize(bool _new)
        {
            objNewCustomize_.SetActive(_new);
        }

        public void SetNewUpgrade()
        {
            int count = 0;

            // Casts the values 0 to 3 to ePartsType and checks each against the selected car; one
            // passing part type is enough to show the badge.
            for(int i = 0; i < 4; ++i)
            {
                if(uUpgrade.CheckUpgradeParts(Revolt3.GameManager.Instance.UserData.SelectedCarTableData, (ePartsType)i))
                    ++count;
            }

            if(count > 0)
                objNewUpgrade_.SetActive(true);
            else
                objNewUpgrade_.SetActive(false);
        }

        public void SetNewRace()
        {
        }

         #region OnClick

        // .. 로비 
        public void OnClick_Lobby()
        {
            UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY);
        }

        // .. 차고
        public void OnClick_Cargo()
        {
            AnalyticsManager.Instance.SendCampain(Revolt3.Constants.Ananlytics.PM_Entry_Cargo);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO);
        }

        // .. 업그레이드
        public void OnClick_Upgrade()
        {
            AnalyticsManager.Instance.SendCampain(Revolt3.Constants.Ananlytics.PM_Entry_Upgrade);
            UIManager.Instance.OpenMainUI(eMainUI.MU_UPGRADE);
        }

        // .. 외모변경
        public void OnClick_Customize()
        {
            AnalyticsManager.Instance.SendCampain(Revolt3.Constants.Ananlytics.PM_Entry_Customize);
            UIManager.Instance.OpenMainUI(eMainUI.MU_CUSTOMIZE);
        }

        // .. 모드 선택
        public void OnClick_Next()
        {
            AnalyticsManager.Instance.SendCampain(Revolt3.Constants.Ananlytics.PM_Entry_ModeSelect);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SELECT_MODE);
        }

#endregion

        #region Private Func.

        /// <summary>
        /// Lights the icon at _index and dims all others; an index outside the array, such as -1,
        /// dims every icon.
        /// </summary>
        private void SetIconSelect(int _index)
        {
            for(int i = 0; i < iconSelect_.Length; ++i)
            {
                if(i == _index)
                    iconSelect_[i].spriteName = "bar_menu_lighton";
                else
                    iconSelect_[i].spriteName = "bar_menu_lightoff";
            }
        }

#endregion
    }
}
