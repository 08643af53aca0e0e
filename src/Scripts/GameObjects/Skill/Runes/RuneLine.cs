/*
 * Direction rune: a marker anchored at the hero that turns to face the aim point. Show auto-aims
 * it at the attack target, or 2 units ahead, and marks it castable. Update grows its scale, pins
 * it to the hero and re-aims. After the drag begins it faces where the pointer ray meets the
 * landLine layer. canUseSkill is only set in Show, so a line rune is always castable as far as
 * ReleaseSkill's own check goes.
 */
using UnityEngine;
using JoystickInputController;
using XLua;

namespace Game
{
    public class RuneLine : RuneBase
    {
        public Material mat;

        [LuaHotfix]
        public RuneLine()
        {}

        [LuaHotfix]
        public override void Show(SkillRuneInfo runeInfo, bool isAssistHero, bool isLeft, float size, Hero character)
        {
            base.Show(runeInfo, isAssistHero, isLeft, size, character);
            transform.localScale = Vector3.zero;
            canUseSkill = true;

            // Unlike RuneCircle, this uses any non-null attack target, with no alive or distance
            // check.
            if (character.characterAttack.attackTarget != null)
            {
                targetPoint = character.characterAttack.attackTarget.transform.position;
            }
            else
            {
                targetPoint = characterTrans.position + characterTrans.forward * 2;
            }
            transform.LookAt(targetPoint);
        }

        [LuaHotfix]
        public override void Update()
        {
            if (hero == null || characterTrans == null)
            {
                Hide();
                return;
            }

            base.Update();
            Vector3 newScale = new Vector3(size, size, size);
            transform.localScale = Vector3.Lerp(transform.localScale, newScale, 0.3f);
            // Re-pinned to the hero every frame, so it follows the hero while aiming.
            transform.position = characterTrans.position;
            if (!startMove)
            {
                if (hero.characterAttack.attackTarget != null)
                {
                    targetPoint = hero.characterAttack.attackTarget.transform.position;
                }
                else
                {
                    targetPoint = characterTrans.position + characterTrans.forward * 2;
                }
                transform.LookAt(targetPoint);
            }
            else
            {
                Ray ray = LTHCamera.instance.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

                RaycastHit hitInfo;
                // If the ray misses landLine, the previous direction is kept.
                if (Physics.Raycast(ray, out hitInfo, 1000, (int)LayerManager.ins.landLine))
                {
                    targetPoint = hitInfo.point;
                    // Flattens the point to the hero's height, so LookAt turns only around the
                    // vertical axis.
                    targetPoint.y = hero.transform.position.y;
                    transform.LookAt(targetPoint);
                }
            }
        }

    }
}
