/*
 * A value bundle for one cast: the slot arguments, damage kind and scaling, the affected union,
 * the spawn position and rotation, the caster, the target and the mount point. Because it is a
 * struct, each copy has its own fields, while the args array is still shared by reference.
 */
using UnityEngine;

namespace Game
{
	public struct SkillInfo
	{
		public float?[] args;

		public bool isMagicDamage;

		public float magicEarning;

		public float physicsEarning;

		public CharacterUnion affectUnion;

		public Vector3 position;

		public Quaternion rotation;

		public CharacterCom user;

		public CharacterCom target;

		public Transform skillMountPoint;

		public bool isPassive;

		/// <summary>
		/// if true , damage will be skillslot.damage/100 * target.maxHp,useful when do damage to boss
		/// </summary>
		public bool DirectDamagePercentage;

		/// <summary>
		/// affectUnion starts at Union_0. SpawnSkill replaces it unless autoSetAffect is false or
		/// the skill's AffectUnionType is None.
		/// </summary>
		public SkillInfo(CharacterSkillSlot slot, Vector3 position, Quaternion rotation, CharacterCom user, CharacterCom target, Transform skillMountPoint, bool isPassive, bool directDamagePercentage)
		{
			args = slot.args;
			isMagicDamage = slot.isMagicDamage;
			magicEarning = slot.magicEarning;
			physicsEarning = slot.physicsEarning;
			affectUnion = CharacterUnion.Union_0;
			this.position = position;
			this.rotation = rotation;
			this.user = user;
			this.target = target;
			this.skillMountPoint = skillMountPoint;
			this.isPassive = isPassive;
			DirectDamagePercentage = directDamagePercentage;
		}

		/// <summary>
		/// For casts with no character. Because user is null, Affect applies handlers without a hit
		/// roll, and a spawn mode or union choice that reads the user needs one.
		/// </summary>
		public SkillInfo(float?[] args, CharacterUnion affectUnion)
		{
			this.args = args;
			isMagicDamage = false;
			magicEarning = 0f;
			physicsEarning = 0f;
			this.affectUnion = affectUnion;
			position = Vector3.zero;
			rotation = Quaternion.identity;
			user = null;
			target = null;
			skillMountPoint = null;
			isPassive = false;
			DirectDamagePercentage = false;
		}
	}
}
