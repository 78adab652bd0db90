/*
 * Builds the nation picker from every row of the nation table, using table indexes directly as
 * list slots, and preselects the nation stored in GameManager. MyNation reads the selected row's
 * ID.
 */
using MyData.Data;

using UnityEngine;

namespace UISystem.ProfileRegistration
{
    public class uNationInfo : MonoBehaviour
    {
        [SerializeField]private uPopupList listNation_;

        [SerializeField]private UILabel labNation_;

        private RV3_NationTable[] nation_;

        public int selectIndex_ { get; private set; }

        public eNationType MyNation
        {
            get
            {
                // Valid only after Init has loaded nation_.
                return nation_[selectIndex_].ID;
            }
        }

        public void Init()
        {
            nation_ = DataManager.GetRV3_NationTables();

            eNationType myNation = Revolt3.GameManager.Instance.myNation;

            int select = 0;
            for (int n = 0; n < nation_.Length; ++n)
            {
                listNation_.Add(n, nation_[n].NationName);

                if (nation_[n].ID == myNation)
                {
                    // A nation missing from the table leaves slot 0 selected.
                    select = n;
                }
            }

            listNation_.Set(select, new DelegateInt(OnSelect));
            // Called directly so that selectIndex_ matches the preselected slot before any list
            // event.
            OnSelect(select);
        }

        public void OnSelect(int _index)
        {
            selectIndex_ = _index;
        }

        public void Close()
        {
            listNation_.SetActive(false);
        }
    }
}
