/*
 * When the skill spawns, finds characters within radius in the skill's affect union and spawns
 * subSkill at up to MaxTargetNum of them. If no one is found, one subSkill is spawned for each
 * EmptyTargets transform instead. Each spawned sub skill is moved into place by a coroutine after
 * a 0.01 second wait: to mount point 1 of its target, or to the empty position.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Game;

namespace Game
{
    public class SkillForkedLightning : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;
        public float radius = 10;
        public Transform[] EmptyTargets;

        public SkillBase subSkill;
        public int MaxTargetNum = 3;

        void Awake()
        {
            skillBase.doSkillSpawned += HandleOnSkillSpawned;
        }

        public void HandleOnSkillSpawned()
        {
            List<CharacterCom> list = new List<CharacterCom>();
            Dictionary<CharacterUnion, List<CharacterCom>> dic = CharacterManager.OverlapSphere(transform.position, radius, skillBase.skillInfo.affectUnion);
            // The per-union lists are merged into one list. Their order, set by the dictionary and
            // then each list, decides who is picked when there are more than MaxTargetNum.
            foreach (List<CharacterCom> r in dic.Values)
            {
                foreach (var item in r)
                {
                    list.Add(item);
                }
            }

            if (list.Count == 0)
            {
                foreach (Transform t in EmptyTargets)
                {
                    SpawnSubSkill_Empty(t.position);
                }
                return;
            }

            // For example, with 5 found and MaxTargetNum 3, only the first 3 in the list get a sub
            // skill.
            for (int i = 0; i < list.Count; i++)
            {
                if (i >= MaxTargetNum)
                    break;
                SpawnSubSkill(list[i]);
            }
        }

        void SpawnSubSkill(CharacterCom target)
        {
            SkillInfo skillInfo = skillBase.skillInfo;
            // The target is set before SpawnSkill so the sub skill is aimed at this character.
            skillInfo.target = target; //显示的需要特别设置目标，不走技能的默认目标选取逻辑
            SkillBase subSB = SkillBase.SpawnSkill(subSkill, skillInfo, true);
            StartCoroutine(MoveToTarget(subSB));
        }

        IEnumerator MoveToTarget(SkillBase sb)
        {
            yield return new WaitForSeconds(0.01f);
            // The target must still have at least two entries in mountPointList when the wait
            // ends.
            sb.transform.position = sb.skillInfo.target.characterSkill.mountPointList[1].point.position;
        }

        void SpawnSubSkill_Empty(Vector3 target)
        {
            SkillInfo skillInfo = skillBase.skillInfo;
            SkillBase subSB = SkillBase.SpawnSkill(subSkill, skillInfo, true);
            StartCoroutine(MoveToTarget_Empty(subSB, target));
        }

        IEnumerator MoveToTarget_Empty(SkillBase sb, Vector3 target)
        {
            yield return new WaitForSeconds(0.01f);
            sb.transform.position = target;
        }
    }
}
