/*
 * Sets up a world boss that levels up as recorded damage grows. Create loads and instantiates the
 * prefab, SetPrefabToWorldBoss adds this component and wires layers, unions and AI, and Awake
 * links the boss to GameModeFakeWorldBoss.Ins, builds DamageInfo from boss life and total damage,
 * and picks the starting level. Each hit taken is added back to HP, the local player's share is
 * tallied, and CheckLevelUp raises the level and reapplies attributes.
 */
using System;
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XPlugin.Security;

namespace Game
{
	public class FakeWorldBoss : CharacterCom
	{
		public FakeWorldBossDamageInfo DamageInfo;

		public GameModeFakeWorldBoss gameMode;

		private int _level;

		protected override void Awake()
		{
			base.Awake();
			// GameModeFakeWorldBoss.Ins must exist before this component is added, since Awake
			// runs during AddComponent.
			this.gameMode = GameModeFakeWorldBoss.Ins;
			this.gameMode.Boss = this;
			this.DamageInfo = new FakeWorldBossDamageInfo((long)this.gameMode.worldBossData.Life, (long)this.gameMode.worldBossInfo.TotalDamage);
			GameModeFakeWorldBoss.Ins.uiInterface.ShowBossHP(this.gameMode.bossEnemyDef, this.DamageInfo);
			// The boss starts at the level matching damage already dealt.
			this._level = this.gameMode.worldBossData.GetLevelByDamage((long)this.DamageInfo.Damage);
			base.gameObject.Log("boss生成，等级：" + this._level);
			this.gameMode.bossEnemyDef.HeroInfo.Level.SetLevel(this._level);
			this.characterHealth.doHurt += delegate(CharacterCom suffer, float damage, CharacterCom murderer, bool magic, bool critical, Dictionary<string, object> args)
			{
				// Only hits whose attacker's c is the local player's current hero count toward
				// DamageOnClient and level checks.
				if (murderer.c == GameModeFakeWorldBoss.Ins.MinePlayer.CurrentHero)
				{
					FakeWorldBossPlayer minePlayer = GameModeFakeWorldBoss.Ins.MinePlayer;
					// Converted to long for the addition and back to clong for storage.
					minePlayer.DamageOnClient = (AntiCheatValue.clong)((long)minePlayer.DamageOnClient + (long)damage);
					this.CheckLevelUp();
				}
				// Adding the damage back keeps HP near its prior value; if it still falls to zero
				// or below it is reset to 9999999.
				this.characterHealth.HP += damage;
				if (this.characterHealth.HP <= 0f)
				{
					this.characterHealth.HP = 9999999f;
				}
			};
		}

		public override void OnApplyHeroInfo(HeroInfo heroInfo, bool applyIntensity)
		{
			base.OnApplyHeroInfo(heroInfo, applyIntensity);
			this.characterHealth.hud.HideHud();
			BuffImmunityControl.ImmunityControl(this, -1f, null);
		}

		private void CheckLevelUp()
		{
			int levelByDamage = this.gameMode.worldBossData.GetLevelByDamage((long)this.DamageInfo.Damage);
			// Level only rises; an equal or lower result leaves stats untouched.
			if (levelByDamage > this._level)
			{
				this._level = levelByDamage;
				base.gameObject.Log("boss升级：" + this._level);
				this.gameMode.bossEnemyDef.HeroInfo.Level.SetLevel(this._level);
				this.c.ApplyAttr(this.gameMode.bossEnemyDef.HeroInfo, true);
				this.c.characterHealth.hud.HideHud();
				// Each level-up applies BuffFaint for BossFaintTime.
				BuffFaint.Faint(this, Client.WorldBoss.BossFaintTime, string.Empty);
			}
		}

		public static void Create(Vector3 pos, Quaternion rot, EnemyDef enemyDef)
		{
			GameObject original = XPlugin.Update.UResources.Load<GameObject>("update/hero/" + enemyDef.HeroData.Prefab);
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original, pos, rot);
			FakeWorldBoss fakeWorldBoss = FakeWorldBoss.SetPrefabToWorldBoss(gameObject);
			fakeWorldBoss.c.ApplyAttr(enemyDef.HeroInfo, false);
		}

		public static FakeWorldBoss SetPrefabToWorldBoss(GameObject g)
		{
			LayerManager ins = LayerManager.ins;
			FakeWorldBoss fakeWorldBoss = g.AddComponent<FakeWorldBoss>();
			Enemy enemy = g.AddComponent<Enemy>();
			g.tag = ins.enemyTag;
			LayerManager.SetLayerRecursion(g, ins.enemy);
			fakeWorldBoss.characterAttack.allyLayer = ins.enemy;
			fakeWorldBoss.characterAttack.attackLayer = ins.player;
			fakeWorldBoss.characterHealth.dropAfterDeath = true;
			LayerManager.SetLayerRecursion(fakeWorldBoss.characterHealth.enemySelectedTrigger.gameObject, ins.enemySelect);
			fakeWorldBoss.characterAi.InitAI(new AIBase(fakeWorldBoss.characterAi));
			fakeWorldBoss.characterAi.AutoFindPath = true;
			fakeWorldBoss.characterAi.AutoUseSkill = true;
			// 2^15 = 32768, so the boss takes bit 15 as its union and treats every other bit as
			// enemy.
			fakeWorldBoss.characterState.union = (CharacterUnion)((int)Mathf.Pow(2f, 15f));
			fakeWorldBoss.characterAttack.allyUnion = fakeWorldBoss.characterState.union;
			fakeWorldBoss.characterAttack.enemyUnion = (CharacterUnion)(~(int)fakeWorldBoss.characterAttack.allyUnion);
			fakeWorldBoss.characterControl.agent.areaMask = -1;
			fakeWorldBoss.c.EnableGameCharacterCom();
			// The agent is switched off after EnableGameCharacterCom; areaMask -1 allows every
			// area once it is on.
			fakeWorldBoss.characterControl.agent.enabled = false;
			return fakeWorldBoss;
		}
	}
}
