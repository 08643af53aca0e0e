/*
 * Sends an affected character sprinting along the flat direction from the skill user to the
 * skill's target position. A ray from the user finds the first wall or door within 100 units, and
 * that point becomes the destination. BuffSprint then receives speed, direction, destination and
 * time.
 */
using System;
using UnityEngine;

namespace Game
{
    [AddComponentMenu("sgl/Skill/Buff Sprint(冲刺)")]
    public class SkillBuffSprint : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;
        public float time = 1;
        public float speed;

        public SkillBuffSprint()
        {

        }

        void Awake()
        {
            skillBase.doSkillAffectDic[affectIndex] += HandleOnSkillAffect;
        }

        void HandleOnSkillAffect(CharacterCom character)
        {
            Vector3 dir = skillBase.skillInfo.position - skillBase.skillInfo.user.transform.position;
            // Zeroing y before normalizing keeps the sprint direction horizontal.
            dir.y = 0;
            dir.Normalize();
            // A negative speed casts the ray backwards, so the destination lies behind the user;
            // dir itself is passed to Sprint unflipped.
            Ray ray = new Ray(skillBase.skillInfo.user.transform.position, speed < 0 ? -dir : dir);
            Vector3 destPosition;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f, (int)LayerManager.ins.wall | (int)LayerManager.ins.door))
            {
                destPosition = hit.point;
            }
            else
            {
                // When nothing is hit, the destination is the point 100 units along the ray.
                destPosition = ray.GetPoint(100f);
            }
            BuffSprint.Sprint(character, speed, dir, destPosition, time);
        }
    }
}
