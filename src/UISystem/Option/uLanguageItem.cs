/*
 * Holds a row of language buttons. Set assigns each slot a language ID and a title,
 * CheckMyLanguage styles a slot as selected when its ID matches the current language, and clicks
 * return that slot's ID through callback_.
 */
using MyData.Data;
using UnityEngine;

namespace UISystem.Option
{
    public class uLanguageItem : MonoBehaviour
    {
        [SerializeField] private Btn_NGUIEvent[] btn_;
        [SerializeField] private UILabel[] labBtn_;

        public DelegateInt callback_;

        private int[] id_;

        void Awake()
        {
            // id_ is sized here from btn_, so Set must come after Awake; a slot at or past that
            // length is ignored by Set.
            id_ = new int[btn_.Length];
        }

        public void Set(int _slot, int _id, string _title)
        {
            if (_slot < btn_.Length)
            {
                id_[_slot] = _id;
                labBtn_[_slot].text = _title;
            }
        }

        public void CheckMyLanguage(int _slot, int _myLanguage)
        {
            // SetButton always enables the button, so the check below decides: only Korean and
            // English IDs stay clickable.
            SetButton(btn_[_slot], id_[_slot] == _myLanguage);

            if (id_[_slot] == (int)SystemLanguage.Korean || id_[_slot] == (int)SystemLanguage.English)
            {
                btn_[_slot].Enable();
            }
            else
            {
                btn_[_slot].Disable();
            }
        }

        void SetButton(Btn_NGUIEvent _btn, bool _selected)
        {
            if (_selected == true)
            {
                _btn.NormalImg = "BtnSet05_N";
                _btn.PressImg = "BtnSet05_H";
                _btn.DisableImg = "BtnSet_Disable";
            }
            else
            {
                _btn.NormalImg = "BtnSet01_N";
                _btn.PressImg = "BtnSet01_H";
                _btn.DisableImg = "BtnSet_Disable";
            }

            _btn.Enable();
        }

        /// <summary>
        /// Tied to slot 0; OnClick_Btn2 uses slot 1.
        /// </summary>
        public void OnClick_Btn1()
        {
            callback_(id_[0]);
        }

        public void OnClick_Btn2()
        {
            callback_(id_[1]);
        }
    }
}
