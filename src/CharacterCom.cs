/*
 * Gives character components a shared base. It finds the Character on the same GameObject and
 * registers itself in that Character's coms list. It then exposes the Character's other components
 * through read-only forwarding properties. Subclasses override Awake, calling base first, and the
 * two hero-info hooks, which do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using UnityEngine.Rendering;
using UnityEngine.Events;
using UnityEngine.AI;

namespace Game
{
    public class CharacterCom : MonoBehaviour
    {
        /// <summary>
        /// Serialized but hidden in the Inspector, so a value stored with the object is kept; only
        /// when it is null does Awake look it up.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private Character _c;

        public Character c
        {
            get
            {
                return _c;
            }
            private set
            {
                _c = value;
            }
        }

        /// <summary>
        /// Each forwarding property reads through c on every call, so it throws a
        /// NullReferenceException while c is still null.
        /// </summary>
        public CharacterState characterState
        {
            get
            {
                return c.characterState;
            }
        }

        public CharacterAttack characterAttack
        {
            get
            {
                return c.characterAttack;
            }
        }

        public CharacterHealth characterHealth
        {
            get
            {
                return c.characterHealth;
            }
        }

        public CharacterControl characterControl
        {
            get
            {
                return c.characterControl;
            }
        }

        public CharacterSkill characterSkill
        {
            get
            {
                return c.characterSkill;
            }
        }

        public CharacterBuff characterBuff
        {
            get
            {
                return c.characterBuff;
            }
        }

        public CharacterRenderer characterRenderer
        {
            get
            {
                return c.characterRenderer;
            }
        }

        public CharacterIdle characterIdle
        {
            get
            {
                return c.characterIdle;
            }
        }

        public CharacterVoice characterVoice
        {
            get
            {
                return c.characterVoice;
            }
        }

        public CharacterAI characterAi
        {
            get
            {
                return c.characterAi;
            }
        }

        public CharacterUIShow characterUiShow
        {
            get
            {
                return c.characterUiShow;
            }
        }

        /// <summary>
        /// Hides MonoBehaviour.transform only for code that holds a CharacterCom-typed reference;
        /// through a plain Component reference the component's own transform is returned instead.
        /// </summary>
        public new Transform transform
        {
            get
            {
                return c.transform;
            }
        }

        /// <summary>
        /// c must be resolved before the Add, which dereferences it. A subclass override has to
        /// call base.Awake() first, as CharacterControl does, or its forwarding properties stay
        /// unusable and it never enters coms.
        /// </summary>
        protected virtual void Awake()
        {
            if (c == null)
                c = GetComponent<Character>();

            c.coms.Add(this);
        }

        /// <summary>
        /// Empty hook for subclasses; CharacterControl overrides it to take its move speed from the
        /// hero's attributes.
        /// </summary>
        public virtual void OnApplyHeroInfo(GameClient.HeroInfo heroInfo, bool applyIntensity)
        {
        }

        /// <summary>
        /// Empty hook that subclasses may override; nothing in these files overrides it.
        /// </summary>
        public virtual void OnFinishApplyHeroInfo()
        {
        }
    }
}
