/*
 * Base for single-timer buffs. Start resets the timer and marks the buff active. Each Update call
 * runs UpdateWhenAffect, advances the timer by Time.deltaTime, and calls Stop once the timer
 * passes time; a negative time never expires. Helpers spawn a pooled effect parented to the
 * character, scaled by characterBuff.scaleFactor, and return it to the pool.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 角色身上的一种buff：计时生效，到时停止；time 小于 0 为永久
    /// </summary>
    public class BuffBase
    {
        /// <summary>
        /// Must be assigned before SpawnEffect or any subclass per-frame logic runs, since both
        /// read it.
        /// </summary>
        public CharacterCom character;

        /// <summary>
        /// 持续时间
        /// </summary>
        public float time;

        /// <summary>
        /// 已生效时间
        /// </summary>
        public float timer;

        /// <summary>
        /// 是否正在生效
        /// </summary>
        public bool isAffect;

        /// <summary>
        /// 是否已停止(停止后的持续性buff会从角色身上移除)
        /// </summary>
        public bool isStoped;

        public void Start(float time)
        {
            // Calling Start again on a running buff replaces its duration and restarts the timer
            // from zero.
            this.time = time;
            timer = 0;
            isAffect = true;
            isStoped = false;
        }

        public virtual void Update()
        {
            if (isAffect)
            {
                // The per-frame work runs before the timer advances, so the last frame still
                // applies it. With time 1 and frames of 0.4s, the timer goes 0.4, 0.8, 1.2, and
                // Stop follows the third call. With time 0, the buff acts for exactly one frame.
                UpdateWhenAffect();
                timer += Time.deltaTime;
                // Uses a strict greater-than, so a timer exactly equal to time keeps the buff for
                // one more frame.
                if (time >= 0 && timer > time)
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// 生效期间每帧调用
        /// </summary>
        public virtual void UpdateWhenAffect()
        {
        }

        public virtual void Stop()
        {
            isAffect = false;
            isStoped = true;
        }

        /// <summary>
        /// 驱散减益：默认不是减益，子类按需停止
        /// </summary>
        public virtual void OnRemoveDebuff()
        {
        }

        /// <summary>
        /// 在角色身上生成buff特效(资源路径)，跟随角色
        /// </summary>
        protected GameObject SpawnEffect(string effect)
        {
            // A null or empty path, or a path that loads nothing, yields null; DespawnEffect
            // accepts null, so callers can store the result as is.
            if (string.IsNullOrEmpty(effect))
            {
                return null;
            }
            GameObject prefab = XPlugin.Update.UResources.Load<GameObject>(effect);
            if (prefab == null)
            {
                return null;
            }
            Transform parent = character.transform;
            GameObject go = Pool.SpawnEffect(prefab, parent.position, parent.rotation);
            // Parenting makes the effect follow the character as it moves.
            go.transform.parent = parent;
            // Scales relative to the prefab's own scale; for example, a prefab scale of 1 with
            // scaleFactor 2 gives 2.
            go.transform.localScale = prefab.transform.localScale * character.characterBuff.scaleFactor;
            return go;
        }

        protected static void DespawnEffect(GameObject effect)
        {
            if (effect != null)
            {
                Pool.DespawnEffect(effect);
            }
        }
    }
}
