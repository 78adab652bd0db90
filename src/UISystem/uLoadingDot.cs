/*
 * Loops an ellipsis animation. All dots hide, one more appears each second in order, and the cycle
 * repeats after the fourth dot has shown for a second. The coroutine starts in Start and stops in
 * OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    public class uLoadingDot : MonoBehaviour
    {
        [SerializeField] private UILabel loadMsg_;

        [SerializeField] private GameObject[] dots_ = new GameObject[4]; // 마침표를 표현할 게임 오브젝트들.

        private void Start()
        {
            StartCoroutine(CorDotLoop());    
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        private IEnumerator CorDotLoop()
        {
            while(true)
            {
                for(int i = 0; i < dots_.Length; ++i)
                {
                    dots_[i].SetActive(false);
                }

                yield return new WaitForSeconds(1);
                // Indexes 0 to 3 directly, so the array needs at least four entries; any extra
                // entries are only ever hidden.
                dots_[0].SetActive(true);
                yield return new WaitForSeconds(1);
                dots_[1].SetActive(true);
                yield return new WaitForSeconds(1);
                dots_[2].SetActive(true);
                yield return new WaitForSeconds(1);
                dots_[3].SetActive(true);
                yield return new WaitForSeconds(1);
            }
        }
    }
}
