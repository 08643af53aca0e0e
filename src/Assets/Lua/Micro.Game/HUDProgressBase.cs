/*
 * Health bar driven by a CharacterHealth. InitHeroInfo stores the hero and refreshes at once, and
 * every Update recomputes the fill from current and maximum HP. The three static colours are
 * applied through ChangeProgressColor, which does nothing if the slider or its foreground widget
 * is missing.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 角色血条：跟随角色，按生命比例显示，可换颜色(红=敌方，绿=当前操控，蓝=队友)
    /// </summary>
    public class HUDProgressBase : MonoBehaviour
    {
        public static Color Red = new Color(0.86f, 0.16f, 0.16f);
        public static Color Green = new Color(0.25f, 0.8f, 0.2f);
        public static Color Blue = new Color(0.2f, 0.55f, 0.95f);

        public UIProgressBar ForeSlider;
        public HUDFollowTarget followTargetCom;

        /// <summary>
        /// 满血时隐藏
        /// </summary>
        [System.NonSerialized]
        public bool isNeedHided;

        [System.NonSerialized]
        public CharacterHealth characterHealth;

        protected GameClient.HeroInfo heroInfo;

        public virtual void InitHeroInfo(GameClient.HeroInfo heroInfo)
        {
            this.heroInfo = heroInfo;
            UpdateProgress();
        }

        public void ChangeProgressColor(Color color)
        {
            if (ForeSlider != null && ForeSlider.foregroundWidget != null)
            {
                ForeSlider.foregroundWidget.color = color;
            }
        }

        protected virtual void Update()
        {
            UpdateProgress();
        }

        void UpdateProgress()
        {
            if (characterHealth == null || ForeSlider == null)
            {
                return;
            }
            float max = characterHealth.HPMax;
            // A non-positive HPMax gives an empty bar instead of a division by zero; for example,
            // HP 30 of 120 gives 0.25.
            ForeSlider.value = max > 0 ? characterHealth.HP / max : 0f;
            if (isNeedHided)
            {
                // With isNeedHided set, the slider object is hidden only while the fill is at
                // least 1.
                ForeSlider.gameObject.SetActive(ForeSlider.value < 1f);
            }
        }
    }
}
