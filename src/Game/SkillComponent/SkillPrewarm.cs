/*
 * The base prewarm hook does nothing; the rune variant places a new instance of its prefab,
 * unrotated, at the position the skill base computes from the cast info.
 */
using UnityEngine;

namespace Game
{
    public class SkillPreWarmBase : MonoBehaviour
    {
        //技能预警组件基础类,技能会在释放瞬间调用预警组件的OnSkillPrepare函数

        virtual public void OnSkillPrepare(SkillInfo info, SkillBase skillBase)
        {
        }
    }

    public class SkillPreWarmShowRune : SkillPreWarmBase
    {
        public GameObject RunePrefab;

        public override void OnSkillPrepare(SkillInfo info, SkillBase skillBase)
        {
            Vector3 _v = skillBase.GetSpawnPos(info);
            
            Instantiate(RunePrefab, _v, Quaternion.identity);
        }
    }
}
