/*
 * Builds the language picker for profile registration from the language table. Only Korean and
 * English rows are offered, and the chosen language is kept in myLanguage_.
 */
using MyData.Data;

using UnityEngine;

namespace UISystem.ProfileRegistration
{
    public class uLanguageInfo : MonoBehaviour
    {
        [SerializeField]private uPopupList listLanguage_;

        [SerializeField]private UILabel labLanguage_;

        private RV3_LanguageTable[] language_;

        /// <summary>
        /// Maps list slots to table indexes. It is sized for two slots, and the loop fills one slot
        /// for each KR or EN row.
        /// </summary>
        private int[] slotToTableIndex_ = new int[2];

        public SystemLanguage myLanguage_ { get; private set; }

        public int selectIndex_ { get; private set; }

        public void Init()
        {
            language_ = DataManager.GetRV3_LanguageTables();

            myLanguage_ = Application.systemLanguage;

            Debug.Log("!!! Application.systemLanguage = " + Application.systemLanguage);
            
            // A system language with no table row falls back to English.
            if (DataManager.GetRV3_LanguageTable((int)myLanguage_) == null)
            {
                myLanguage_ = SystemLanguage.English;
            }

            int select = 0;
            int slot = 0;
            for (int n = 0; n < language_.Length; ++n)
            {
                if (language_[n].Alpha2 == eLanguageType.KR || language_[n].Alpha2 == eLanguageType.EN)
                {
                    slotToTableIndex_[slot] = n;
                    listLanguage_.Add(slot, language_[n].LanguageName);

                    if (language_[n].ID == (int)myLanguage_)
                    {
                        // If no offered row matches, slot 0 stays preselected.
                        select = slot;
                    }

                    ++slot;
                }
            }

            listLanguage_.Set(select, new DelegateInt(OnSelect));
            // Called directly so that selectIndex_ and myLanguage_ are set without waiting for a
            // list event.
            OnSelect(select);
        }

        public void OnSelect(int _index)
        {
            selectIndex_ = _index;

            // The slot is mapped back to its table row. For example, slot 1 pointing at table
            // index 4 takes that row's ID as the language.
            myLanguage_ = (SystemLanguage)language_[slotToTableIndex_[selectIndex_]].ID;
        }

        public void Close()
        {
            listLanguage_.SetActive(false);
        }
    }
}
