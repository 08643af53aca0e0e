/*
 * Static union checks on the CharacterUnion bitmask: two values match when their bitwise AND is
 * nonzero. Ally and enemy tests compare against the first character's allyUnion or enemyUnion.
 * IsInUnion compares against its own union.
 */
using UnityEngine;
using XLua;

namespace Game
{
	//存放关于角色的帮助函数
	public class CharacterUtility 
	{
		//other是否是c的友军
		public static bool IsAlly(CharacterCom c, CharacterCom other)
		{
			return IsAlly(c, other.characterState.union);
		}

		public static bool IsAlly(CharacterCom c, CharacterUnion other)
		{
			// A target sharing any flag with allyUnion counts as an ally; a union with several
			// flags can be both ally and enemy.
			return (other & c.characterAttack.allyUnion) == 0 ? false : true;
		}

		//other是否是c的敌军
		public static bool IsEnemy(CharacterCom c, CharacterCom other)
		{
			return IsEnemy(c, other.characterState.union);
		}

		public static bool IsEnemy(CharacterCom c, CharacterUnion other)
		{
			return (other & c.characterAttack.enemyUnion) == 0 ? false : true;
		}

		public static bool IsInUnion(CharacterCom c,CharacterUnion union)
		{
			return (union & c.characterState.union)==0?false:true;
		}
		
		public static bool IsInUnion(CharacterUnion u,CharacterUnion union)
		{
			return (union & u)==0?false:true;
		}
	}
}
