/*
 * Area-target rune that places a disc on the ground at the point the skill will hit. Show starts
 * it at zero scale and auto-aims it. Update grows it towards size. Before the drag starts, it
 * tracks the hero's attack target, or a point ahead of the hero. After that it follows the pointer
 * ray. The disc colour and canUseSkill show whether the current point can be cast on, and
 * ReleaseSkill in the base class reads both.
 */
using UnityEngine;
using JoystickInputController;
using XLua;

namespace Game
{
    public class RuneCircle : RuneBase
    {
        public Material mat;
        public Color availableColor = new Color(0, 1, 1);
        public Color notAvailableColor = new Color(1, 0, 0);

        [LuaHotfix]
        public RuneCircle()
        {}

        [LuaHotfix]
        public override void Show(SkillRuneInfo runeInfo, bool isAssistHero, bool isLeft, float size, Hero character)
        {
            base.Show(runeInfo, isAssistHero, isLeft, size, character);
            transform.localScale = Vector3.zero;
           
            var attackTarget = character.characterAttack.attackTarget;
            // The attack target counts only if it is alive and under 30 units away. Otherwise the
            // point is 2 units in front of the hero.
            if (attackTarget != null && attackTarget.characterHealth.isAlive && Vector3.Distance(character.transform.position, attackTarget.transform.position) < 30)
            {
                targetPoint = character.characterAttack.attackTarget.transform.position;
            }
            else
            {
                targetPoint = characterTrans.position + characterTrans.forward * 2;
            }

            transform.position = targetPoint;
        }

        [LuaHotfix]
        public override void Update()
        {
            // If the hero or its transform is gone, for example destroyed, the marker just hides.
            if (hero == null || characterTrans == null)
            {
                Hide();
                return;
            }

            base.Update();
            // Eases 30% of the remaining distance each frame. For size 2 the scale goes 0 → 0.6 →
            // 1.02 → and so on, so it approaches the size without ever landing on it exactly.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(size, size, size), 0.3f);
            // Defaults to castable. The pointer branch below may clear it again in the same frame.
            canUseSkill = true;
            if (!startMove)
            {
                var attackTarget = hero.characterAttack.attackTarget;
                if (attackTarget != null && attackTarget.characterHealth.isAlive && Vector3.Distance(hero.transform.position, attackTarget.transform.position) < 30)
                {
                    targetPoint = hero.characterAttack.attackTarget.transform.position;
                }
                else
                {
                    targetPoint = characterTrans.position + characterTrans.forward * 2;
                }
                transform.position = targetPoint;
                mat.color = availableColor;
            }
            else
            {
                Ray ray = LTHCamera.instance.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                // Hits are sorted nearest first, and the loop stops at the first hit that decides
                // the result.
                var hits = Physics.RaycastAll(ray, 1000.0f, LayerManager.ins.t4m | LayerManager.ins.enemySelect);
                if (hits != null && hits.Length > 0)
                {
                    System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
                    foreach (RaycastHit hit in hits)
                    {
                        // This matches only when the enemySelect mask is exactly the hit's single
                        // layer.
                        if ((1 << hit.collider.gameObject.layer) == LayerManager.ins.enemySelect)
                        {
                            // An enemy-layer collider without a rigidbody makes the spot
                            // uncastable. The marker floats 15 units along the ray. An enemy
                            // collider with a rigidbody is skipped, so the next hit behind it
                            // decides.
                            if (hit.collider.attachedRigidbody == null)
                            {
                                targetPoint = ray.GetPoint(15f);
                                transform.position = targetPoint;
                                canUseSkill = false;
                                mat.color = notAvailableColor;
                                break;
                            }
                        }
                        else
                        {
                            // Any non-enemy hit, from the t4m layer, becomes the cast point.
                            targetPoint = hit.point;
                            transform.position = targetPoint;
                            canUseSkill = true;
                            mat.color = availableColor;
                            break;
                        }
                    }
                }
                else
                {
                    // Pointing at nothing leaves the marker 15 units along the ray and blocks the
                    // cast.
                    targetPoint = ray.GetPoint(15f);
                    transform.position = targetPoint;
                    canUseSkill = false;
                    mat.color = notAvailableColor;
                }
            }
        }
    }
}
