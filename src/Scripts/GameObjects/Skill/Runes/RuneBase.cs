/*
 * Shared base for on-screen skill aiming markers, called runes. Show binds a marker to a hero and
 * displays it. Each frame Update switches the marker from following the hero to following the
 * pointer once the press leaves the UI. ReleaseSkill ends the aiming: it hides the marker and
 * fires the skill at targetPoint only if every check passes. Subclasses override Show and Update
 * to position the marker and to set canUseSkill and targetPoint. ReleaseSkill reads both of these
 * fields.
 */
using UnityEngine;
using JoystickInputController;
using XLua;
using System;

namespace Game
{
    public class RuneBase : MonoBehaviour
    {
        /// <summary>
        /// False while the marker still auto-aims. It becomes true on the first frame the pointer
        /// is off the UI, and after that subclasses aim by the pointer.
        /// </summary>
        [System.NonSerialized]
        public bool startMove = false;
        [System.NonSerialized]
        public Hero hero;
        [System.NonSerialized]
        public Transform characterTrans;
        [System.NonSerialized]
        public SkillRuneInfo runeInfo;
        [System.NonSerialized]
        public float size;
        [System.NonSerialized]
        public bool isAssistHero;
        [System.NonSerialized]
        public bool isLeft;
        /// <summary>
        /// Set by subclasses each frame. ReleaseSkill refuses to cast while it is false.
        /// </summary>
        [System.NonSerialized]
        public bool canUseSkill = false;
        /// <summary>
        /// The world point passed to UseSkill on release. Subclasses keep it updated.
        /// </summary>
        [System.NonSerialized]
        public Vector3 targetPoint;
        [LuaHotfix]
        public RuneBase()
        { }

        [LuaHotfix]
        public virtual void Update()
        {
            // TV/joystick mode skips the switch to pointer aiming, so startMove stays as Show left
            // it.
            if (JoystickInputController.FocusableManager.TVMode)
            {
                return;
            }

            if (!startMove)
            {
                if (!UI.MainNGUICamera.instance.IfTouchUI())
                {
                    startMove = true;
                    // The cancel widget appears as soon as pointer aiming starts. ReleaseSkill
                    // later checks whether the release landed on it.
                    UI.SkillCancel.instance.ShowSkillCancel(hero.index);
                }
            }
        }

        [LuaHotfix]
        public virtual void Show(SkillRuneInfo runeInfo, bool isAssistHero, bool isLeft, float size, Hero hero)
        {
            this.runeInfo = runeInfo;
            this.isAssistHero = isAssistHero;
            this.isLeft = isLeft;
            this.size = size;
            this.hero = hero;
            this.characterTrans = hero.transform;
            gameObject.SetActive(true);
            // Every Show starts in auto-aim mode, even on a reused marker.
            startMove = false;
            // Hides the marker if the hero dies while aiming.
            this.hero.characterHealth.doDeath += (CharacterCom murderer) =>
            {
                Hide();
            };
        }

        [LuaHotfix]
        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        [LuaHotfix]
        public bool ReleaseSkill(int skillIndex)
        {
            // Hides first, so the marker disappears whether or not the cast goes ahead.
            Hide();

            if (!canUseSkill)
            {
                return false;
            }

            if (!hero.characterHealth.isAlive)
            {
                return false;
            }

            if (!hero.characterSkill.skillSlots[skillIndex].Useable)
            {
                return false;
            }

            Ray ray = UI.MainNGUICamera.instance.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A release over an NGUI collider tagged as the skill-cancel target aborts the cast.
            if (Physics.Raycast(ray, out hit, 1000, (int)UI.MainNGUICamera.instance.NguiCamera.eventReceiverMask)
                && hit.collider.CompareTag(LayerManager.ins.skillCancelTag))
            {
                return false;
            }

            // Priority and Fixed rune types are cast as blocking. All other types are not.
            bool _blocking = runeInfo.runeType == SkillRuneType.Priority || runeInfo.runeType == SkillRuneType.Fixed;

            Action constCheckCustomAction = null;
            // An assist hero first has its current skill interrupted. The UI slot to unlock is 1
            // for the left assist, 2 for the right, and 0 for the main hero. The same action is
            // passed as both callbacks to UseSkill.
            if (isAssistHero)
            {
                hero.characterSkill.InteruptSkill();
                if (isLeft)
                {
                    constCheckCustomAction = () => { GameModeBase.gameUIInterface.UnlockSkill(1); };
                }
                else
                {
                    constCheckCustomAction = () => { GameModeBase.gameUIInterface.UnlockSkill(2); };
                }
            }
            else
            {
                constCheckCustomAction = () => { GameModeBase.gameUIInterface.UnlockSkill(0); };
            }
            
            var r = hero.characterSkill.UseSkill(skillIndex, targetPoint,_blocking, constCheckCustomAction, constCheckCustomAction);
            return r;
        }

    }
}
