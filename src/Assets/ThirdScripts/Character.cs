/*
 * Holds references to a character's component set and runs shared operations over them. ApplyAttr
 * recalculates a hero's properties and passes them to each CharacterCom in coms in two passes.
 * EnableGameCharacterCom switches on the combat, movement and HUD components. The transform
 * property caches the Transform.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

/// <summary>
/// character container
/// </summary>
namespace Game
{
    public class Character : MonoBehaviour
    {
        /// <summary>
        /// Every entry receives both ApplyAttr passes, in list order.
        /// </summary>
        [System.NonSerialized]
        public List<CharacterCom> coms = new List<CharacterCom>();
        #region Hide component
        [HideInInspector]
        public CharacterState characterState;
        [HideInInspector]
        public CharacterAttack characterAttack;
        [HideInInspector]
        public CharacterHealth characterHealth;
        [HideInInspector]
        public CharacterControl characterControl;
        [HideInInspector]
        public CharacterSkill characterSkill;
        [HideInInspector]
        public CharacterBuff characterBuff;
        [HideInInspector]
        public CharacterRenderer characterRenderer;
        [HideInInspector]
        public CharacterIdle characterIdle;
        [HideInInspector]
        public CharacterVoice characterVoice;
        [HideInInspector]
        public CharacterAI characterAi;
        [HideInInspector]
        public CharacterUIShow characterUiShow;
        #endregion
        [HideInInspector, SerializeField]
        Transform cacheTransform;
        /// <summary>
        /// Hides MonoBehaviour.transform. The first read stores base.transform in the serialized
        /// cache, and later reads return the cached value.
        /// </summary>
        public new Transform transform
        {
            get
            {
                return cacheTransform ?? (cacheTransform = base.transform);
            }
        }
        public void ApplyAttr(HeroInfo heroInfo,  bool applyIntesity)
        {
            // Derived properties are calculated before any component reads the hero info.
            heroInfo.CalcProperty();
            foreach (var item in coms)
            {
                item.OnApplyHeroInfo(heroInfo, applyIntesity);
            }
            // This is a separate loop, so every component has applied the info before any finish
            // step runs.
            foreach (var item in coms)
            {
                item.OnFinishApplyHeroInfo();
            }
        }
        public void EnableGameCharacterCom()
        {
            characterAttack.enabled = true;
            characterSkill.enabled = true;
            characterBuff.enabled = true;
            characterAi.enabled = true;
            characterHealth.enabled = true;

            // The HUD and the navigation agent are enabled separately from the components that own
            // them.
            characterHealth.hud.enabled = true;
            characterControl.enabled = true;
            characterControl.agent.enabled = true;
        }
    }

}
