/*
 * Gives the skill user a change to physical armor that lasts as long as the skill instance lives.
 * On spawn it sums a percentage of the user's base physical armor and a flat value, negates the
 * sum unless add is set, and starts a manual buff. On despawn it stops that buff with the handle
 * kept from the start.
 */
using UnityEngine;

namespace Game
{
[AddComponentMenu("sgl/Skill/Buff PhysicsArmor_Passive(增加物防被动)")]
public class SkillBuffPhysicsArmor_Passive : SkillBaseAssist
{
    public bool add = false;
    public SkillArg pct;
    public SkillArg value;
    [CheckResourceAttr]
    public string buffEffect;
    /// <summary>
    /// Handle returned by StartManual on spawn. Despawn passes it back so that the matching buff is
    /// the one stopped.
    /// </summary>
    private BuffOverlayInfo buffOverlayInfo = null;

    public SkillBuffPhysicsArmor_Passive()
    {

    }

    void Awake()
    {
       skillBase.doSkillSpawned += skillBase_doSkillSpawned;
       skillBase.doSkillDespawn += skillBase_doSkillDespawn;
    }

    void skillBase_doSkillSpawned()
    {
       CharacterCom c = skillBase.skillInfo.user;

       float initValue = c.characterHealth.originPhysicsArmor;
       float per = pct.Value(skillBase)/100;
       // Example: originPhysicsArmor 200, pct 10 and value 5 give 0.1*200+5 = 25, or -25 when add
       // is false.
       float changeValue = per*initValue;
       changeValue += value.Value(skillBase);

       if(!add)
       {
           changeValue = -changeValue;
       }
       buffOverlayInfo = c.characterBuff.buffChangePhysicsDefense.StartManual(changeValue, buffEffect);

    }
		
    void skillBase_doSkillDespawn()
    {
       CharacterCom c = skillBase.skillInfo.user;
       c.characterBuff.buffChangePhysicsDefense.StopManual(buffOverlayInfo);
    }
}
}
