/*
 * Sets the skill user's RimUVMoveCtrl to SpawnLevel when the skill spawns, and to DespawnLevel on
 * despawn. The controller is looked up once at spawn.
 */
using UnityEngine;
namespace Game
{
	public class RimUVMoveTrigger :SkillBaseAssist
	{
		public int SpawnLevel;
		public int DespawnLevel;
		RimUVMoveCtrl UvMoveCtrl;
		void Awake()
		{
			skillBase.doSkillSpawned += OnSkillSpawn;
			skillBase.doSkillDespawn += OnSkillDespawn;
		}

		void OnSkillSpawn()
		{
			UvMoveCtrl = skillBase.skillInfo.user.gameObject.GetComponent<RimUVMoveCtrl>();
			UvMoveCtrl.ChangeLevel(SpawnLevel);
		}

		void OnSkillDespawn()
		{
			UvMoveCtrl.ChangeLevel(DespawnLevel);
		}
	}
}
