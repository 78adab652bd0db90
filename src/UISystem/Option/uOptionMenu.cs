/*
 * Sets up the general options page: panel depths above the parent panel, audio settings, the
 * current language's display name, and two toggles. The toggles' callbacks write straight to
 * storage: the item camera flag goes to PlayerPrefs and notifications go through GCM. The language
 * button opens a separate selection popup instead of changing anything here.
 */
using UnityEngine;

namespace UISystem.Option
{
    public class uOptionMenu : MonoBehaviour
    {
        [SerializeField] private UIPanel panelScroll_;
        [SerializeField] private UIPanel panelArrow_;
        [SerializeField] private UIScrollBar scrollBar_;
        [SerializeField] private uAudioSet audioSet_;
        [SerializeField] private UILabel labBtnLanguage_;
        [SerializeField] private uBarToggle btnItemCamera_;
        [SerializeField] private uBarToggle btnNotify_;

        public void Init()
        {
            int depth = GetComponentInParent<UIPanel>().depth;

            panelScroll_.depth = depth + 1;
            panelArrow_.depth = depth + 2;

            audioSet_.Set();

            // With no stored value the language is English. The stored int is a SystemLanguage
            // value and also serves as the key into the language table.
            SystemLanguage myLanguage = (SystemLanguage)PlayerPrefs.GetInt(Revolt3.Constants.PlayerPrefs.MyLanguage, (int)SystemLanguage.English);

            labBtnLanguage_.text = MyData.Data.DataManager.GetRV3_LanguageTable((int)myLanguage).LanguageName;

            scrollBar_.value = 0f;

            btnItemCamera_.Init(new DelegateBool(SetRaceItemCamera));
            btnNotify_.Init(new DelegateBool(SetNotify));

            // A missing key counts as 1, so the item camera is on unless 0 was stored. Init only
            // ever switches these toggles on, never explicitly off.
            if (PlayerPrefs.GetInt(Revolt3.Constants.PlayerPrefs.RaceItemCamera, 1) == 1)
            {
                btnItemCamera_.Set(true, false);
            }

            if(GCM.GetNotificationsEnabled() == true)
            {
                btnNotify_.Set(true, false);
            }
        }

        void SetRaceItemCamera(bool _on)
        {
            if (_on == true)
            {
                // Stored as 1 or 0 to match the check in Init.
                PlayerPrefs.SetInt(Revolt3.Constants.PlayerPrefs.RaceItemCamera, 1);
            }
            else
            {
                PlayerPrefs.SetInt(Revolt3.Constants.PlayerPrefs.RaceItemCamera, 0);
            }
        }

        void SetNotify(bool _on)
        {
            // The notification state lives in GCM rather than PlayerPrefs; Init reads it back from
            // there.
            GCM.SetNotificationsEnabled(_on);
        }

        public void OnClick_Language()
        {
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SELECT_LANGUAGE);
        }

        public void OnClick_DownloadAsset()
        {
        }

        public void Release()
        {
            panelScroll_ = null;

            panelArrow_ = null;

            scrollBar_ = null;

            audioSet_ = null;

            labBtnLanguage_ = null;

            btnItemCamera_ = null;

            btnNotify_ = null;
        }

        void OnDestroy()
        {
            Release();
        }
    }
}
