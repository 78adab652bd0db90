/*
 * Lists the guide lines of one VIP level as rows in a scroll panel. Set fixes the panel depths and
 * starts a coroutine that splits the level's guide text on a literal backslash-n sequence. The
 * coroutine reuses existing rows and creates missing ones from the prefab, one per fixed-update
 * step. Rows past the message count are hidden, and the scroll bar is set to 0 once building ends.
 * Rows stay in item_ across calls, so switching levels only creates the rows the list still lacks.
 */
using MyData.Data;
using Revolt3;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UISystem.VIP
{
    public class uSetVipValue : MonoBehaviour
    {
        [SerializeField]
        private UIPanel panelScroll_;

        [SerializeField]
        private UIPanel panelArrow_;

        [SerializeField]
        private UIScrollView scrollView_;

        [SerializeField]
        private UIScrollBar scrollBar_;

        [SerializeField]
        private GameObject objPrefab_;

        [SerializeField]
        private List<uVipInfoItem> item_ = new List<uVipInfoItem>();

        public void Set(int _vipLevel)
        {
            int depth = base.GetComponentInParent<UIPanel>().depth;
            this.panelScroll_.depth = depth + 1;
            this.panelArrow_.depth = depth + 2;
            base.StartCoroutine(this.CorMakeItem(_vipLevel));
        }

        private IEnumerator CorMakeItem(int _vipLevel)
        {
            string[] _vipMsg = this.GetVipMsg(_vipLevel);
            for (int i = 0; i < _vipMsg.Length; i++)
            {
                string line = _vipMsg[i];
                // An empty segment keeps a hidden row at its index. Rows sit at i * -63, so a
                // blank line leaves a visible gap.
                if (!(line.CompareTo(string.Empty) == 0) || i >= this.item_.Count)
                {
                    if (i >= this.item_.Count)
                    {
                        Transform _traItem = UnityEngine.Object.Instantiate<GameObject>(this.objPrefab_).transform;
                        _traItem.parent = this.panelScroll_.cachedTransform;
                        _traItem.localScale = Values.vector3One_;
                        // Rows stack downward 63 units apart, so row 3 sits at y -189.
                        _traItem.localPosition = new Vector3(0f, i * -63, 0f);
                        uVipInfoItem _infoItem = _traItem.GetComponent<uVipInfoItem>();
                        _infoItem.Set(_vipMsg[i]);
                        // A new row made for an empty line is created hidden.
                        _infoItem.SetActive(line.Length > 0);
                        this.item_.Add(_infoItem);
                        // Waiting after each new row spreads instantiation over several fixed
                        // steps.
                        yield return new WaitForFixedUpdate();
                    }
                    else
                    {
                        this.item_[i].SetActive(true);
                        this.item_[i].Set(_vipMsg[i]);
                    }
                }
                else
                {
                    this.item_[i].SetActive(false);
                }
            }
            // Rows left over from a longer earlier message are hidden.
            if (this.item_.Count > _vipMsg.Length)
            {
                int j = _vipMsg.Length;
                while (j < this.item_.Count)
                {
                    this.item_[j].SetActive(false);
                    j++;
                }
            }
            // Waits one more fixed step before moving the scroll bar.
            yield return new WaitForFixedUpdate();
            this.scrollBar_.value = 0f;
            yield break;
        }

        private string[] GetVipMsg(int _vipLevel)
        {
            RV3_VIPTable vipTable = DataManager.GetRV3_VIPTable(_vipLevel);
            string guideText = GameManager.GetString(vipTable.VIPGuideDesc);
            // The separator is the two characters backslash and n, not a newline character;
            // StringSplitOptions.None keeps empty segments, which become hidden rows.
            string[] separator = new string[]
            {
                "\\n"
            };
            return guideText.Split(separator, StringSplitOptions.None);
        }
    }
}
