/*
 * Animates a path by playing its color tweens one after another in a loop. Awake fixes the timing:
 * with several tweens each lasts 0.5 s and the next starts after 0.375 s, so they overlap; a
 * single tween restarts every 1 s. PathPlay sets the play flag and starts the loop, which
 * reschedules itself through Invoke. PathStop clears the flag, so the next scheduled Play returns
 * at once, and resets every tween.
 */
using UnityEngine;

namespace UISystem.ChapterSelect
{
    public class uPathItem : MonoBehaviour
    {
        [SerializeField]
        private TweenColor[] tween_;

        private int index_;
        private float duration_;

        private bool isPlay_;

        private void Awake()
        {
            if (tween_.Length == 0) { return; }

            if (tween_.Length > 1)
            {
                for (int i = 0; i < tween_.Length; ++i)
                {
                    tween_[i].duration = 0.5f;
                }
                // 0.5 × 0.75 = 0.375 s between tween starts.
                duration_ = tween_[0].duration * 0.75f;
            }
            else
            {
                tween_[0].duration = 1f;
                duration_ = 1f;
            }

            index_ = 0;
        }

        void Play()
        {
            if (tween_.Length == 0 || !isPlay_) { return; }
            // Wraps back to the first tween after the last one.
            if (index_ >= tween_.Length)
            {
                index_ = 0;
            }

            if (!tween_[index_].enabled)
            {
                tween_[index_].enabled = true;
            }
            tween_[index_].ResetToBeginning();
            tween_[index_++].PlayForward();

            // Invoke calls by name, so the method must keep the name "Play".
            Invoke("Play", duration_);
        }

        void Reset()
        {
            for (int i=0; i<tween_.Length; ++i)
            {
                tween_[i].ResetToBeginning();
                // Disabling stops the tween from updating until Play enables it again.
                tween_[i].enabled = false;
            }
        }

        public void PathPlay()
        {
            isPlay_ = true;
            Reset();
            Play();
        }

        public void PathStop()
        {
            isPlay_ = false;
            Reset();
        }
    }
}
