/*
 * Drives the floating display above one character: a pooled health bar plus short-lived combat
 * text. SetCharacterHealth should run before InitProgress, because InitProgress copies the stored
 * health reference into the bar. Each text method spawns a GameObjectManager prefab at target, so
 * target must be set before any of them is called.
 */
using UnityEngine;
using UI;

namespace Game
{
    public class DisplayHUD : MonoBehaviour
    {
        public Transform target;

        /// <summary>
        /// Kept out of Unity serialization. It is filled at runtime by InitProgress and stays null
        /// until then, which HideHud checks for.
        /// </summary>
        [System.NonSerialized]
        public HUDProgressBase mHPProgress;

        private CharacterHealth characterHealth;

        public void SetCharacterHealth(CharacterHealth characterHealth)
        {
            this.characterHealth = characterHealth;

            // Each call adds another handler. The killer argument is ignored, and death only hides
            // the bar.
            characterHealth.doDeath += (murderer) =>
            {
                HideHud();
            };
        }

        /// <summary>
        /// 启用显示HUD
        /// </summary>
		public HUDProgressBase InitProgress(GameClient.HeroInfo heroInfo, GameObject progressHUD, bool isNeedHide)
        {
            // Takes an instance from the pool under the shared HUD root, then forces its scale to
            // one after parenting.
            GameObject go = Pool.SpawnHUD(progressHUD, UI.HUDRoot.instance.transform);

            go.transform.localScale = Vector3.one;

            mHPProgress = go.GetComponent<HUDProgressBase>();

            // The bar follows target, so target must be assigned before this call.
            mHPProgress.followTargetCom.target = target;
			mHPProgress.isNeedHided = isNeedHide;
            mHPProgress.characterHealth = characterHealth;

			mHPProgress.InitHeroInfo(heroInfo);

            return mHPProgress;
        }

        /// <summary>
        /// 关闭显示
        /// </summary>
        public void HideHud()
        {
            if (mHPProgress != null)
            {
                mHPProgress.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化昵称
        /// </summary>
		public void InitNickName(string nickName)
		{
            (mHPProgress as HUDCharacterProgress).InitName(nickName);
        }

		/// <summary>
		/// 设置连杀数
		/// </summary>
		public void SetKillCount(int killCount)
		{
            (mHPProgress as HUDCharacterProgress).SetKillCount(killCount);
        }

        //显示减血情况
        public void LessHP(float value, bool critical)
        {
            // Adds an integer offset from Random.Range(-100, 100), whose upper bound is excluded,
            // then floors and drops the sign. Value 250.7 with offset -100 gives 150, shown as
            // -150; value 40 with offset -90 gives -50, also shown as -50.
            int number = Mathf.Abs(Mathf.FloorToInt(value + UnityEngine.Random.Range(-100, 100)));

            if (critical)
            {
                HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.lessHPCriticalHUD_Prefab, target, ("-" + number + string.Empty));
            }
            else
            {
                HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.lessHPHUDPrefab, target, ("-" + number + string.Empty));
            }
        }

        public void AddHP(float value)
        {
            // The cast truncates toward zero, so 12.9 shows as +12.
            HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.addHPHUDPrefab, target, ("+" + (int)value));
        }

        public void ShowMiss()
        {
            HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.missHUDPrefab, target);
        }

        public void ShowOneHitKill()
        {
            HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.oneHitKillHUDPrefab, target);
        }

        public void ShowMImmunity()
        {
            HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.mImmunityHUDPrefab, target);
        }

        public void ShowPImmunity()
        {
            HUDText.Spawn((GameObject)Singleton<GameObjectManager>.Ins.pImmunityHUDPrefab, target);
        }
    }
}
