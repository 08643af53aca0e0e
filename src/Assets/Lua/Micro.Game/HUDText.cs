/*
 * Floating text shown over a target. Spawn takes an instance from the HUD pool under HUDRoot and
 * calls Show, which sets the label, makes sure a HUDFollowTarget exists and resets the height and
 * timer. Update then raises the follow offset each frame and returns the object to the pool once
 * lifeTime has passed. SpawnBuff and SpawnDeBuff pick their prefab from GameObjectManager and
 * follow the character's health bar target.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 飘字：从对象池生成在 HUDRoot 下，跟随目标上升，到时回收
    /// </summary>
    public class HUDText : MonoBehaviour
    {
        public UILabel label;
        public HUDFollowTarget followTargetCom;

        /// <summary>
        /// 存在时间(秒)
        /// </summary>
        public float lifeTime = 1f;

        /// <summary>
        /// 每秒上升的世界高度
        /// </summary>
        public float riseSpeed = 1f;

        public float startHeight = 2f;

        private float timer;

        public static HUDText Spawn(GameObject prefab, Transform target, string text = null)
        {
            // Without a prefab, a target or a HUD root nothing is spawned, so callers must handle
            // a null result.
            if (prefab == null || target == null || UI.HUDRoot.instance == null)
            {
                return null;
            }
            GameObject go = Pool.SpawnHUD(prefab, UI.HUDRoot.instance.transform);
            go.transform.localScale = Vector3.one;
            HUDText hudText = go.GetComponent<HUDText>();
            if (hudText == null)
            {
                hudText = go.AddComponent<HUDText>();
            }
            hudText.Show(target, text);
            return hudText;
        }

        public static HUDText SpawnBuff(CharacterCom c, string text)
        {
            return Spawn(Singleton<GameObjectManager>.Ins.hud_buff_prefab, c.characterHealth.hud.target, text);
        }

        public static HUDText SpawnDeBuff(CharacterCom c, string text)
        {
            return Spawn(Singleton<GameObjectManager>.Ins.hud_debuff_prefab, c.characterHealth.hud.target, text);
        }

        public void Show(Transform target, string text)
        {
            if (label == null)
            {
                label = GetComponentInChildren<UILabel>();
            }
            if (label != null && text != null)
            {
                label.text = text;
            }
            if (followTargetCom == null)
            {
                followTargetCom = GetComponent<HUDFollowTarget>();
                if (followTargetCom == null)
                {
                    followTargetCom = gameObject.AddComponent<HUDFollowTarget>();
                }
            }
            followTargetCom.target = target;
            // The offset and timer are reset on every Show because pooled instances keep the
            // values from their previous use.
            followTargetCom.offset = new Vector3(0f, startHeight, 0f);
            timer = 0f;
        }

        void Update()
        {
            timer += Time.deltaTime;
            if (followTargetCom != null)
            {
                // With the defaults (startHeight 2, riseSpeed 1, lifeTime 1), the text climbs from
                // 2 to about 3 units above the target before it despawns.
                followTargetCom.offset.y += riseSpeed * Time.deltaTime;
            }
            if (timer >= lifeTime)
            {
                Pool.DespawnHUD(gameObject);
            }
        }
    }
}
