/*
 * On each campaign win, counts how often the configured enemy ID appears in that campaign's level
 * data and adds the total to a stat keyed by that enemy.
 */
namespace GameClient
{
	public class KillEnemyChecker : TaskChecker
	{
		private int enemyID;

		protected override EventEnum[] EventEnums
		{
			get
			{
				return new EventEnum[]
				{
					EventEnum.Game_Campaign_Win
				};
			}
		}

		public override void SetTaskParam(string paramStr)
		{
			enemyID = int.Parse(paramStr);
		}

		public override int TaskProgress
		{
			get
			{
				return GetStat<int>("KillEnemy_" + enemyID);
			}
		}

		protected override void OnEvent(EventEnum eventType, params object[] args)
		{
			if (args.Length >= 1)
			{
				// args[0] is the campaign ID; the count comes from the level definition, not from
				// what happened in the battle.
				CampaignInfo curCampaign = Client.Campaign[((int)args[0])];
				int killEnemy = 0;
				// Each matching entry counts: an enemy listed once in one group and twice in
				// another adds 3.
				foreach (EnemyGroup enemyGroup in curCampaign.LevelData.EnemyGroups)
				{
					foreach (EnemyDef enemy in enemyGroup.Enemys)
					{
						if (enemy.ID == enemyID)
						{
							++killEnemy;
						}
					}
				}
				if (killEnemy > 0)
				{
					SetStat("KillEnemy_" + enemyID, TaskProgress + killEnemy);
				}
			}
			// The base handler runs even when no arguments came with the event.
			base.OnEvent(eventType, args);
		}
	}
}
