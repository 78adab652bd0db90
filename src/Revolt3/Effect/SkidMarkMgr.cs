/*
 * Draws tyre skid trails with a fixed pool of line renderers that are created once and then
 * reused. A caller holds a slot number from Visible until it calls Disable. Each LateUpdate
 * extends every trail still tied to a wheel. For ended trails it switches the renderer on or off
 * from CarManager's view check, using the lap fraction given to Disable. Visible returns -1 until
 * Init has run, and again after Release until Init runs once more.
 */
using System.Collections.Generic;
using UnityEngine;
using MyData.Data;
using Revolt3.Car;
using Revolt3.Library;
using Revolt3.Track;

namespace Revolt3.Effect
{
    /// <summary>
    /// Skid marks as a ring of trails: Visible starts a trail behind a wheel and returns its slot,
    /// Disable ends it where the car was (its lap fraction); the oldest trail is reused when all are
    /// taken. Ended trails are shown only near the local player's place on the track.
    /// </summary>
    public class SkidMarkMgr : Singleton<SkidMarkMgr>
    {
        /// <summary>
        /// Pool size; Init builds this many LineRenderers only once and later calls just clear
        /// them.
        /// </summary>
        const int MaxMark = 32;
        /// <summary>
        /// Point cap per trail. Points are at least MinPointDistance apart, so a full trail covers
        /// at least 63 * 0.5 = 31.5 units of path before LateUpdate detaches it.
        /// </summary>
        const int MaxPoint = 64;
        /// <summary>
        /// A new point closer than this to the previous one is dropped, so a slow or stopped wheel
        /// adds no vertices.
        /// </summary>
        const float MinPointDistance = 0.5f;

        /// <summary>
        /// One trail. points_ mirrors the renderer's vertices, and a non-null wheel_ means it is
        /// still growing. localPos_ is the contact offset in the wheel's space, and rate_ is the
        /// lap fraction stored by Disable.
        /// </summary>
        class Mark
        {
            public LineRenderer line_;
            public List<Vector3> points_ = new List<Vector3>();
            public Transform wheel_;
            public Vector3 localPos_;
            public float rate_;
        }

        List<Mark> markList_ = new List<Mark>();
        /// <summary>
        /// Ring cursor, always kept in 0..Count-1 by the modulo in Visible.
        /// </summary>
        int next_;

        /// <summary>
        /// Safe to call again between races: later calls keep the objects, clear every trail and
        /// restart the cursor at slot 0.
        /// </summary>
        public void Init()
        {
            if (markList_.Count == 0)
            {
                for (int i = 0; i < MaxMark; ++i)
                {
                    GameObject obj = new GameObject("SkidMark_" + i);
                    obj.transform.parent = transform;
                    Mark mark = new Mark();
                    mark.line_ = obj.AddComponent<LineRenderer>();
                    markList_.Add(mark);
                }
            }

            for (int i = 0; i < markList_.Count; ++i)
            {
                Clear(markList_[i]);
            }
            next_ = 0;
        }

        /// <summary>
        /// Width example: a Monster body gives 0.6, or 0.3 on a butter slide; any other body gives
        /// 0.3, or 0.15 on a butter slide.
        /// </summary>
        public int Visible(eBodyType _bodyType, eGroundEffectType _groundType, WheelEffects.State _state, Transform _wheel, Vector3 _localPos)
        {
            // Returns -1 before Init, after Release or with no wheel; Disable ignores -1.
            if (markList_.Count == 0 || _wheel == null)
                return -1;

            // Slots are taken round-robin without checking whether they are still drawing. With 32
            // slots the 33rd call takes slot 0 whatever its state.
            int slot = next_;
            next_ = (next_ + 1) % markList_.Count;

            Mark mark = markList_[slot];
            // Wipes the previous trail and hides it before the slot is re-armed and shown again.
            Clear(mark);
            mark.wheel_ = _wheel;
            mark.localPos_ = _localPos;

            // Monster trucks leave wider marks, a butter slide a narrow one.
            float width = _bodyType == eBodyType.Monster ? 0.6f : 0.3f;
            if (_state == WheelEffects.State.SlidingByButter)
                width *= 0.5f;
            mark.line_.SetWidth(width, width);
            mark.line_.gameObject.SetActive(true);

            // The first point is laid at once, so the trail has its start even if Disable follows
            // in the same frame.
            AddPoint(mark);
            return slot;
        }

        /// <summary>
        /// Adds a last point only if the trail is still attached, since LateUpdate may already have
        /// detached it at MaxPoint. The renderer stays active until LateUpdate's view check
        /// decides.
        /// </summary>
        public void Disable(int _slot, float _rate)
        {
            if (_slot < 0 || _slot >= markList_.Count)
                return;

            Mark mark = markList_[_slot];
            if (mark.wheel_ != null)
                AddPoint(mark);
            mark.wheel_ = null;
            mark.rate_ = _rate;
        }

        /// <summary>
        /// Afterwards the list is empty, so Visible returns -1 and LateUpdate does nothing until
        /// Init rebuilds the pool.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < markList_.Count; ++i)
            {
                if (markList_[i].line_ != null)
                    Destroy(markList_[i].line_.gameObject);
            }
            markList_.Clear();
            next_ = 0;
        }

        void Clear(Mark _mark)
        {
            _mark.points_.Clear();
            _mark.line_.SetVertexCount(0);
            _mark.wheel_ = null;
            _mark.rate_ = 0f;
            _mark.line_.gameObject.SetActive(false);
        }

        /// <summary>
        /// Needs a non-null wheel_. The offset is transformed anew each call so the point follows
        /// the moving wheel. Example: last point (0,0,0), new (0,0,0.4) is dropped; (0,0,0.6) is
        /// added.
        /// </summary>
        void AddPoint(Mark _mark)
        {
            Vector3 point = _mark.wheel_.TransformPoint(_mark.localPos_);
            if (_mark.points_.Count > 0 && Vector3.Distance(_mark.points_[_mark.points_.Count - 1], point) < MinPointDistance)
                return;

            _mark.points_.Add(point);
            _mark.line_.SetVertexCount(_mark.points_.Count);
            // Only the new last vertex is written here.
            _mark.line_.SetPosition(_mark.points_.Count - 1, point);
        }

        void LateUpdate()
        {
            for (int i = 0; i < markList_.Count; ++i)
            {
                Mark mark = markList_[i];
                // Skips slots that were cleared or never started.
                if (mark.points_.Count == 0)
                    continue;

                if (mark.wheel_ != null)
                {
                    // A trail that has run to its length ends there.
                    if (mark.points_.Count >= MaxPoint)
                        mark.wheel_ = null;
                    else
                        AddPoint(mark);
                }
                else if (CarManager.Instance != null)
                {
                    bool view = CarManager.Instance.IsViewAtLocalPlayer(mark.rate_);
                    // SetActive is called only when the visibility actually changes.
                    if (mark.line_.gameObject.activeSelf != view)
                        mark.line_.gameObject.SetActive(view);
                }
            }
        }
    }
}
