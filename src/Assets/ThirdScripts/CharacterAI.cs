/*
 * Connects a character's events to a pluggable AIBase brain. Awake subscribes to the idle-end,
 * hurt, find-target and death events, and Update ticks the brain each frame. Every forwarding step
 * checks for a null brain, so the character runs without one until InitAI assigns it. The Auto
 * flags switch behaviour on and off, and turning AutoFindPath off also halts the character.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI that control character to play Game
/// </summary>
namespace Game
{
  
    public class CharacterAI : CharacterCom
    {
        private AIBase _ai;
        private bool _autoFindPath;
        private bool _autoUseSkill;
        private bool _autoAvoidSkill;
        public bool AutoFindPath
        {
            get
            {
                return _autoFindPath;
            }
            set
            {
                _autoFindPath = value;
                //立刻停下
                if (!_autoFindPath)
                {
                    // Any attack is stopped, and a running character gets Reach_position so its
                    // state machine leaves Run.
                    characterAttack.StopAttack();
                    if (characterState.IsCurrentState(CharacterFSM.State.Run))
                        characterState.ProcessEvent(CharacterFSM.Event.Reach_position);
                }

            }
        }
        public bool AutoUseSkill
        {
            get
            {
                return _autoUseSkill;
            }
            set
            {
                _autoUseSkill = value;
                if (AI != null)
                    AI.UpdateUseableSkill();//AI会判断skill.autouse类型
            }
        }
        public bool AutoAvoidSkill
        {
            get
            {
                return _autoAvoidSkill;
            }
            set
            {
                // The value is only stored; this class never reads it.
                _autoAvoidSkill = value;

            }
        }
        public AIBase AI
        {
            set
            {
                _ai = value;
            }
            get
            {
                return _ai;
            }
        }



        protected override void Awake()
        {
            base.Awake();
            characterState.doIdleEnd += OnIdleEnd;
            //process behaviour
            characterHealth.doHurt += OnHurt;
            characterAttack.doFindTarget += OnFindTarget;
            characterHealth.doDeath += DoDeath;
        }

        void DoDeath(CharacterCom murderer)
        {
            // The brain is disposed and cleared, so later Update calls and events skip it.
            AI.Dispose();
            AI = null;
        }
        public void InitAI(AIBase ai)
        {
            AI = ai;
        }
        void Update()
        {
            if (AI == null)
                return;
            AI.Update();

        }

        void OnHurt(CharacterCom suffer, float damage, CharacterCom muderer, bool magic, bool critical, Dictionary<string, object> args)
        {
            if (AI != null)
                AI.OnHurt(damage, muderer);
        }

        void OnFindTarget(CharacterCom target)
        {
            if (AI != null)
                AI.OnFindTarget(target);
        }

        void OnIdleEnd()
        {
            // Idle-end is ignored when no GameManager instance exists.
            if (GameManager.ins == null)
                return;
            if (AI != null)
                AI.OnIdleEnd();
        }

    }
}
