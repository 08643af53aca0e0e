/*
 * Stackable buff whose layers (BuffOverlayInfo) each keep their own value, timer and effect; the
 * base class time and timer are not used here. Start adds a layer and recomputes at once. Update
 * ages timed layers, removes expired ones along with their effects, and recomputes through
 * OnOverlayChanged, which also stops the buff when no layers remain. UpdateValues sums layer
 * values by default, and subclasses either override it or write the result into a stat in
 * OnUpdateValues. Layers with time -1 never expire and leave only through StopManual or Stop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 可叠加的数值buff：每层各自计时，value 为所有层数值之和，变化时由 OnUpdateValues 写回角色属性
    /// </summary>
    public class BuffBaseOverlayWithEffect : BuffBase
    {
        public float value;

        public List<BuffOverlayInfo> overlayInfos = new List<BuffOverlayInfo>();

        /// <summary>
        /// 增加一层计时buff
        /// </summary>
        public BuffOverlayInfo Start(float time, float value, string effect, object userData)
        {
            // Each layer spawns its own effect, so stacked layers show separate visuals that are
            // despawned one by one.
            BuffOverlayInfo info = new BuffOverlayInfo
            {
                value = value,
                time = time,
                timer = 0,
                UserData = userData,
                effect = SpawnEffect(effect)
            };
            overlayInfos.Add(info);
            isAffect = true;
            isStoped = false;
            // Recomputing here applies the new stat in the same frame the layer is added.
            UpdateValues();
            return info;
        }

        /// <summary>
        /// 增加一层不计时的buff，由 StopManual 停止
        /// </summary>
        public BuffOverlayInfo StartManual(float value, string effect, object userData = null)
        {
            return Start(-1f, value, effect, userData);
        }

        public void StopManual(BuffOverlayInfo info)
        {
            // Remove returns false for a layer that has already expired or been dispelled, so its
            // effect is never despawned twice.
            if (info != null && overlayInfos.Remove(info))
            {
                DespawnEffect(info.effect);
                OnOverlayChanged();
            }
        }

        public override void Update()
        {
            bool changed = false;
            int i = 0;
            // An index loop is used because layers are removed while iterating. The continue skips
            // i++, so the element that shifts into slot i is checked next.
            while (i < overlayInfos.Count)
            {
                BuffOverlayInfo info = overlayInfos[i];
                // Manual layers (negative time) are never aged.
                if (info.time >= 0)
                {
                    info.timer += Time.deltaTime;
                    // For example, a layer with time 2 is removed on the first frame its timer
                    // exceeds 2.
                    if (info.timer > info.time)
                    {
                        DespawnEffect(info.effect);
                        overlayInfos.RemoveAt(i);
                        changed = true;
                        continue;
                    }
                }
                i++;
            }
            if (changed)
            {
                OnOverlayChanged();
            }
            // isAffect is false once OnOverlayChanged has stopped an empty buff, so per-frame work
            // ends with the last layer.
            if (isAffect)
            {
                UpdateWhenAffect();
            }
        }

        public override void Stop()
        {
            // Clearing and recomputing brings value back to 0, so OnUpdateValues restores the stat
            // to its origin value before the buff is marked stopped.
            if (overlayInfos.Count > 0)
            {
                foreach (BuffOverlayInfo info in overlayInfos)
                {
                    DespawnEffect(info.effect);
                }
                overlayInfos.Clear();
                UpdateValues();
            }
            base.Stop();
        }

        /// <summary>
        /// 驱散数值为负的计时层
        /// </summary>
        public override void OnRemoveDebuff()
        {
            // The predicate despawns each matching effect as it goes. Only timed layers with a
            // negative value are removed; manual negative layers stay.
            int removed = overlayInfos.RemoveAll(info =>
            {
                if (info.time >= 0 && info.value < 0)
                {
                    DespawnEffect(info.effect);
                    return true;
                }
                return false;
            });
            if (removed > 0)
            {
                OnOverlayChanged();
            }
        }

        void OnOverlayChanged()
        {
            UpdateValues();
            if (overlayInfos.Count == 0)
            {
                // Calls the base Stop directly, because the list is already empty and there is
                // nothing for this class's Stop to clean up.
                base.Stop();
            }
        }

        /// <summary>
        /// 重新计算 value(默认各层求和)
        /// </summary>
        protected virtual void UpdateValues()
        {
            // For example, layers of +5 and -2 give value 3, which OnUpdateValues then applies.
            value = 0;
            foreach (BuffOverlayInfo info in overlayInfos)
            {
                value += info.value;
            }
            OnUpdateValues();
        }

        /// <summary>
        /// value 变化后写回角色属性
        /// </summary>
        protected virtual void OnUpdateValues()
        {
        }
    }
}
