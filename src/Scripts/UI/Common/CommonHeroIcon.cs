using UnityEngine;

namespace UI
{
    /// <summary>
    /// 英雄头像(带血条，可淡出移动)
    /// </summary>
    public class CommonHeroIcon : CommonHeroIconBase
    {
        /// <summary>
        /// 头像整体
        /// </summary>
        public UIWidget widget;

        public UIProgressBar hpBar;

        /// <summary>
        /// 显示剩余血量(0~1)
        /// </summary>
        public void SetHP(float _hp)
        {
            hpBar.gameObject.SetActive(true);
            hpBar.value = _hp;
        }
    }
}
