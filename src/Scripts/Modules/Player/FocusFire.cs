/*
 * A singleton marker that starts hidden and is placed on a target by Show. It follows the target
 * each frame and hides itself once the target is gone or dead, or after showTime seconds.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 集火标记：显示在玩家点选的敌人脚下，目标死亡或到时后隐藏
    /// </summary>
    public class FocusFire : Singleton<FocusFire>
    {
        public float showTime = 1.5f;

        private CharacterCom target;
        private float timer;

        protected override void Awake()
        {
            base.Awake();
            // Hiding here means Update only runs after Show activates the object.
            gameObject.SetActive(false);
        }

        public void Show(CharacterCom target)
        {
            this.target = target;
            // Calling Show again restarts the full showTime, even for the same target.
            timer = 0f;
            transform.position = target.transform.position;
            gameObject.SetActive(true);
        }

        void Update()
        {
            timer += Time.deltaTime;
            if (target == null || !target.characterHealth.isAlive || timer >= showTime)
            {
                // Dropping the reference means a dead target is not kept alive by the marker.
                target = null;
                gameObject.SetActive(false);
                return;
            }
            transform.position = target.transform.position;
        }
    }
}
