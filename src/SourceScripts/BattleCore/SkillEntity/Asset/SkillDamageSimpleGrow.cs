/*
 * Deals damage that grows by a compound percentage on every use by the same user. A counter stored
 * in the user's custom state under DamageGrow is read, turned into a multiplier and incremented.
 * The formula damage is then scaled, capped in boss modes and split by damageSeparate. The direct
 * percentage path skips scaling, cap and split, but the counter still advances.
 */
using UnityEngine;

namespace Game
{
/// <summary>
/// 基础伤害
/// </summary>
[AddComponentMenu("sgl/Skill/Damage Simple Grow(递增伤害)")]
public class SkillDamageSimpleGrow : SkillBaseAssist
{
    public SkillAffectIndex affectIndex;
    public int damageSeparate = 1;
    public SkillArg damagePower;
    public SkillArg DamageGrowPercent;
    public SkillArg MaxDamageOnBossMode; // boss模式下的伤害上限

	public SkillDamageSimpleGrow()
    {

	}
	
	void Awake()
    {
        skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
	}
	
	void HandledoSkillAffect (CharacterCom character)
    {
        DamageObjectOnce (character);
    }
    /// <summary>
    /// 进入碰撞区域时作用一次
    /// </summary>
    public virtual void DamageObjectOnce(CharacterCom character)
    {
        float affectValue = 0f;

        // The counter reads 0 when it is absent, so the first call uses a multiplier of 1.
        var count = skillBase.skillInfo.user.characterState.GetCustomValue<int>("DamageGrow", 0);
        // Example: DamageGrowPercent 10 on the third call uses count 2, which gives 1.1^2 = 1.21.
        var finalPercent = Mathf.Pow(1.0f + (DamageGrowPercent.Value(skillBase) / 100.0f), (float)count);
        // The counter is written before any damage is dealt, so the next read of DamageGrow for
        // this user sees the higher count.
        skillBase.skillInfo.user.characterState.SetCustomValue("DamageGrow", count + 1);

        if (skillBase.skillInfo.DirectDamagePercentage)
        {
            affectValue = skillBase.skillInfo.user.characterAttack.DirectDamagePercentage * character.characterHealth.HPMax;
        }
        else
        {
            if (skillBase.skillInfo.isMagicDamage)
            {
                affectValue = GameFormula.CalcDamage(skillBase.skillInfo.user, skillBase.skillInfo.magicEarning,
                    damagePower.Value(skillBase),
                    character, skillBase.skillInfo.isMagicDamage);
            }
            else
            {
                affectValue = GameFormula.CalcDamage(skillBase.skillInfo.user, skillBase.skillInfo.physicsEarning,
                    damagePower.Value(skillBase),
                    character, skillBase.skillInfo.isMagicDamage);
            }
            affectValue *= finalPercent;

            // 如果是在boss模式下(这里的判断逻辑与客户端Campaign_Team.InstanceConfig相同)
            if (GameClient.Client.Game.Mode == GameClient.GameMode.GuildBoss
                || GameClient.Client.Game.Mode == GameClient.GameMode.WorldBoss
                || (GameClient.Client.Game.Mode == GameClient.GameMode.Campaign && UI.UIInfo.ShowChapterType == GameClient.CampaignType.Team))
            {
                // 则单次伤害的上限要判断一下
                var maxDamage = MaxDamageOnBossMode.Value(skillBase);
                // A cap of 0 means no cap. The cap applies before the split: 5000 capped to 3000
                // with damageSeparate 3 deals 1000.
                if (!Mathf.Approximately(maxDamage, 0f) && affectValue > maxDamage)
                {
                    affectValue = maxDamage;
                }
            }

            affectValue /= damageSeparate;
        }

        character.characterHealth.Damage(affectValue, 
            skillBase.skillInfo.isMagicDamage, 
            false, 
            skillBase.skillInfo.user.characterHealth);
    }
}
}
