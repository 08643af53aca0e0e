/*
 * On the chosen affect index, raises or lowers a character's magic or physical power for a set
 * time and shows matching buff text.
 */
namespace Game
{
	public class SkillBuffAttackPower : SkillBaseAssist
	{
		public SkillAffectIndex acceptAffectIndex;

		public bool isMagicPower;

		public bool add;

		public SkillArg time;

		public SkillArg pct;

		public SkillArg value;

		[CheckResourceAttr("")]
		public string buffEffect;

		private void Awake()
		{
			skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
		}

		private void HandleOnSkillAffect(CharacterCom c)
		{
			float num = (isMagicPower ? c.characterAttack.originMagicPower : c.characterAttack.originPhysicsPower);
			// Amount is pct percent of the unbuffed power plus a flat value. For example, power
			// 200, pct 10 and value 5 give 25, or −25 when add is false.
			float num2 = pct.Value(skillBase) / 100f * num;
			num2 += value.Value(skillBase);
			if (!add)
			{
				num2 = -num2;
				HUDText.SpawnDeBuff(c, "攻击下降");
			}
			else
			{
				HUDText.SpawnBuff(c, "攻击提升");
			}
			if (isMagicPower)
			{
				BuffMagicPower.ChangeMagicPower(c, time.Value(skillBase), num2, buffEffect);
			}
			else
			{
				BuffPhysicsPower.ChangeAttackPower(c, time.Value(skillBase), num2, buffEffect);
			}
		}
	}
}
