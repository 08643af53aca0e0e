/*
 * Turns mouse or touch input into hero movement and attack orders. Update ignores input while time
 * is paused, while there is no controlled hero, while that hero is under the sarcasm buff, and
 * during a campaign's forced post-wave move. A press that starts off the UI sets the move flag.
 * Every frame while held, MoveToMousePointWithAttack re-reads the pointer, and release clears the
 * flag. That method raycasts the scene. Clicking an enemy sends every active hero to attack it.
 * Clicking ground sends only controlled heroes to that point.
 */
using XLua;
using UnityEngine;
using System;
using System.Collections;
using JoystickInputController;
using Random = UnityEngine.Random;

namespace Game
{
    public class PlayerController : Singleton<PlayerController>
    {
        #region fields
        /// <summary>
        /// Cached in Awake from the main NGUI camera and used by IfTouchSkillCancel.
        /// </summary>
        UICamera nguiCamera;
        #endregion
        [LuaHotfix]
        public PlayerController() { }

        #region Unity devired methods
        [LuaHotfix]
        protected override void Awake()
        {
            base.Awake();
            nguiCamera = UI.MainNGUICamera.instance.NguiCamera;
        }

        /// <summary>
        /// True only for a press that began off the UI. It keeps a drag that started on a UI widget
        /// from moving the hero.
        /// </summary>
        bool move = false;
        CharacterCom lastAttackTarget = null;

        [LuaHotfix]
        void Update()
        {
            if (Time.timeScale == 0)
            {
                return;
            }

            if (Hero.currentControledHero == null || Hero.currentControledHero.characterBuff.buffSarcasm.isAffect)
            {
                return;
            }

            if (GameModeCampaign.Ins != null)
            {
                if (GameModeCampaign.Ins.ForceMoveAfterWave)
                {
                    return;
                }
            }
            if(Input.GetMouseButtonDown(0))
            {
                // Presses outside the game camera's pixel rect are ignored.
                if(FitCameraPixelRect.InputOutScreen(LTHCamera.instance.Cam))
                {
                    return;
                }
                if(!UI.MainNGUICamera.instance.IfTouchUI())
                {
                    move = true;
                    MoveToMousePointWithAttack();
                }
            }
            else if(Input.GetMouseButton(0) && !HitPoint.Ins.gameObject.activeSelf)
            {
                if(FitCameraPixelRect.InputOutScreen(LTHCamera.instance.Cam))
                {
                    return;
                }
                if(move)
                {
                    MoveToMousePointWithAttack();
                }
            }
            else if(Input.GetMouseButtonUp(0))
            {
                move = false;
            }
        }
        #endregion

        #region public methods
        [LuaHotfix]
        public bool IfTouchSkillCancel()
        {
            Ray ray = nguiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit, 1000, (int)nguiCamera.eventReceiverMask))
            {
                if(hit.collider.gameObject.CompareTag(LayerManager.ins.skillCancelTag))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region move and attack
        [LuaHotfix]
        void MoveToMousePointWithAttack()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The hits are not sorted here, so "first" below means array order.
            var hits = Physics.RaycastAll(ray, 1000.0f, LayerManager.ins.t4m | LayerManager.ins.enemySelect);
            if (hits != null && hits.Length > 0)
            {
                RaycastHit hit = new RaycastHit();
                bool isHitEnemy = false;
                // Picks the first hit whose layer mask equals enemySelect. If none matches, hit is
                // reassigned to hits[0] in the else branch.
                for (int i = 0; i < hits.Length; i++)
                {
                    hit = hits[i];
                    if ((1 << hit.collider.gameObject.layer) == LayerManager.ins.enemySelect)
                    {
                        isHitEnemy = true;
                        break;
                    }
                }
                if (isHitEnemy)
                {
                    // Enemy colliders without a rigidbody are ignored. So is a rigidbody that
                    // carries no CharacterHealth.
                    if (hit.collider.attachedRigidbody == null)
                    {                   
                        return;
                    }

                    CharacterCom target = hit.collider.attachedRigidbody.transform.GetComponent<CharacterHealth>();
                    if (target == null)
                    {
                        return;
                    }
                    FocusFire.Ins.Show(target);
                    // Every active hero is ordered onto the clicked enemy, not only the controlled
                    // one. ForceAttackTarget is set even when the retarget below is skipped.
                    foreach (Hero hero in Hero.heros)
                    {
                        if (hero == null)
                        {
                            continue;
                        }

                        if (!hero.gameObject.activeSelf)
                        {
                            continue;
                        }

                        hero.characterAttack.ForceAttackTarget = target;

                        // A hero already attacking is re-ordered only if its current target is
                        // non-null and differs from the click. Otherwise it carries on.
                        if (hero.characterState.IsCurrentState(CharacterFSM.State.Attack))
                        {
                            if (hero.characterAttack.attackTarget != null && hero.characterAttack.attackTarget.transform != target.transform)
                            {
                                hero.characterAttack.AttackTarget(target);
                                hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, target.transform.position);
                            }
                        }
                        else
                        {
                            hero.characterAttack.AttackTarget(target);
                            hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, target.transform.position);
                        }
                    }
                }
                else
                {
                    hit = hits[0];
                    foreach (Hero hero in Hero.heros)
                    {
                        if (hero == null)
                        {
                            continue;
                        }
                        // Ground clicks move only the controlled hero or heroes. They drop their
                        // attack and run to the hit point.
                        if (hero.isControled)
                        {
                            hero.characterAttack.StopAttack();
                            hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, hit.point);
                            
                            if (hero.characterSkill.skillUseInfo.runToSkillPos) //英雄取消大招链
                            {
                                hero.characterSkill.CancelSkill();
                            }
                        }
                    }
                }
            }
        }

        [LuaHotfix]
        IEnumerator DelayHeroMove(Hero hero, Vector3 pos)
        {
            // v points from pos back to the controlled hero. Rotating it by ±90° about Y gives a
            // sideways direction.
            Vector3 v = Hero.currentControledHero.transform.position - pos;
            // Left heroes wait 0.4 s and step to one side; others wait 0.5 s and step to the
            // other. Each moves only if still active and not attacking or casting.
            if (hero.IsLeft)
            {
                yield return new WaitForSeconds(0.4f);
                if(hero.gameObject.activeSelf && !hero.characterState.IsCurrentState(CharacterFSM.State.Attack) && !hero.characterState.IsCurrentState(CharacterFSM.State.Skill))
                {
                    hero.characterAttack.StopAttack();
                    Vector3 p = Quaternion.Euler(0, 90, 0) * v;
                    p.Normalize();
                    // Ends 3 units to the side of pos. For example, with v = (0,0,-4) the rotated,
                    // normalised offset is (-1,0,0), giving pos + (-3,0,0). If v is zero, the hero
                    // runs to pos itself.
                    hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, pos + p * 3);
                }
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                if(hero.gameObject.activeSelf && !hero.characterState.IsCurrentState(CharacterFSM.State.Attack) && !hero.characterState.IsCurrentState(CharacterFSM.State.Skill))
                {
                    hero.characterAttack.StopAttack();
                    Vector3 p = Quaternion.Euler(0, -90, 0) * v;
                    p.Normalize();
                    hero.characterState.ProcessEvent(CharacterFSM.Event.Run_to_position, pos + p * 3);
                }
            }
        }
        #endregion
    }
}
