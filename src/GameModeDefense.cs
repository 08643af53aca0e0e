/*
 * Runs a wave-based defense level. Start preloads every enemy and hero prefab, places the heroes
 * along the chosen road line, spawns level buffs and team combo skills, then schedules the first
 * wave. After that, character-death events drive play: each enemy death pays out a reward, and
 * once a wave's spawn is done and all its enemies are dead, OnWaveFinish either opens the next
 * group after a delay or moves on to the win. Hero deaths lower the star rating and either pass
 * control to another living hero or fail the game. The static Ins holds the live instance from
 * Awake until OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace Game {
public class GameModeDefense : GameModeBase {
	public static GameModeDefense Ins { private set; get; }

	public ICampaignUI uiInterface;
	/// <summary>
	/// Starts at 3 and drops by one for each hero death before the game is over, then is passed to
	/// Client.Game.GameWin; for example, two deaths report 1.
	/// </summary>
	int levelStar = 3;
	public List<Enemy> enemies;
	public EnemyGroup[] enemygroups;

	RoadLineDef roadLine;
	/// <summary>
	/// Stays false while the next wave is being opened, so enemy deaths in that window skip the
	/// all-dead check against the previous wave's list.
	/// </summary>
	bool spawnDone;

	public override void Awake () {
		base.Awake();
		Ins = this;
		// The as-cast leaves this null when the game UI does not implement ICampaignUI.
		uiInterface = gameUIInterface as ICampaignUI;
	}

	public override void OnDestroy () {
		base.OnDestroy();
		Ins = null;
	}

	public override void Start () {
		uiInterface.ShowPlayUI(true);
		DamageStatis = new DamageStatis();
		gameManager.AreaTime = Client.Game.TimeLimit;
		Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
		Singleton<GameEvent>.Ins.OnCharacterSpawn += OnCharacterSpawn;

		var levelData = Client.Game.MapInfo.LevelData;
		var teamInfo = Client.Game.GameInfo.Team;

		enemygroups = levelData.EnemyGroups;
		// Gathers the prefab names from every enemy in every group and from each non-null hero
		// slot, so that InsCharacterFromPreload below can instantiate from the preloaded set.
		var prefabs = new List<string>();
		foreach (var item in enemygroups) {
			foreach (var enemy in item.Enemys) {
				prefabs.Add(enemy.HeroData.Prefab);
			}
		}
		foreach (var item in teamInfo.Heros) {
			if (item != null)
				prefabs.Add(item.Data.Prefab);
		}
		CharacterManager.LoadPreloadPrefabs(prefabs);

		RoadLineManager.ins.ChooseRoadLine(levelData.RoadLine); roadLine = RoadLineManager.ins.currentRoadLine;
		var roadLineTr = roadLine.transform;
		// The slot index i drives both the formation position and CreateHero, so an empty slot
		// leaves a gap instead of shifting the later heroes forward.
		for (int i = 0; i < teamInfo.Heros.Count; i++) {
			if (teamInfo.Heros[i] != null) {
				var position = Hero.GetPositionByType(roadLineTr, i);
				GameObject go = CharacterManager.InsCharacterFromPreload(teamInfo.Heros[i].Data.Prefab, position, roadLineTr.rotation);
				Hero.CreateHero(go, teamInfo.Heros[i], i);
			}
		}

		LTHCamera.instance.SetAngleY(Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera, false);
		LTHCamera.instance.SetTarget(Hero.heros[0], false);

		var buffList = Client.Game.MapData.LevelBuff;
		foreach (var item in buffList) {
			var prefabName = item.Data.Prefab;
			SkillBase skillObject = GameObjectUtility.LoadSkillFromUpdate(prefabName);
			// Mathf.Pow(2, 1) is 2, so this is the union flag with value 2; ~ flips every bit to
			// select all other unions, and buffs that affect enemies get the flipped mask.
			CharacterUnion characterUnion = (CharacterUnion)Mathf.Pow(2, 1);
			if (skillObject.affectUnionType == AffectUnionType.Enemy) {
				characterUnion = ~characterUnion;
			}
			float?[] args = new float?[item.GetEffectParamCount()];
			for (int i = 0; i < args.Length; i++) {
				args[i] = item.GetEffectParam(i);
			}
			var skillInfo = new SkillInfo(args, characterUnion);
			SkillBase.SpawnSkill(skillObject, skillInfo, false);
		}
		gameManager.StartCoroutine(AfterStorySpawnEnemy(0.5f));

		var skill = SetTeamSkill(teamInfo.ComboSkill, false);
		if (skill != null) {
			uiInterface.InitTeamSkill(skill);
			skill.isActive = true;
		}
		if (levelData.EnemyGroups[0].Team != null) {
			SetTeamSkill(levelData.EnemyGroups[0].Team.ComboSkill, true);
		}

		SpawnArtifactSkill();
	}

	/// <summary>
	/// Returns null for a missing combo skill. The mask is flipped once for an enemy team and once
	/// more for a skill that affects enemies, so the two flips cancel and an enemy-team skill aimed
	/// at enemies targets union 2. Passive skills spawn at once, while the returned slot lets the
	/// UI trigger active ones.
	/// </summary>
	CharacterSkillSlot SetTeamSkill(ComboSkillInfo comboSkillInfo, bool isEnemy) {
		if (comboSkillInfo == null) {
			return null;
		}
		var prefabName = comboSkillInfo.Data.Skill.Prefab;
		var skillObject = GameObjectUtility.LoadSkillFromUpdate(prefabName);
		CharacterUnion characterUnion = (CharacterUnion)Mathf.Pow(2, 1);
		if (isEnemy) {
			characterUnion = ~characterUnion;
		}
		if (skillObject.affectUnionType == AffectUnionType.Enemy) {
			characterUnion = ~characterUnion;
		}
		var skill = new TeamSkillSlot();
		skill.InitData(comboSkillInfo.Skill, -1, null);
		skill.skillObject = skillObject;
		var skillInfo = new SkillInfo(skill.args, characterUnion);
		skill.skillInfo = skillInfo;
		if (skill.isPassive) {
			skill.Spawn();
		}
		return skill;
	}

	/// <summary>
	/// Receives the list from roadLine.OpenNext, stores it for the all-dead check, re-enables that
	/// check and resumes the held game before reporting the wave start.
	/// </summary>
	void OnSpawnEnemyFinish (List<Enemy> enemies) {
		if (gameManager != null) {
			this.enemies = enemies;
			spawnDone = true;
			gameManager.ResumeHoldGame();
			Client.EventMgr.SendEvent(EventEnum.GameScene_StartWave, Client.Game.Mode, Client.Game.MapData.MapID, roadLine.currentArea);
		}
	}

	void OnCharacterSpawn(System.Type type, CharacterCom characterCom) {
		Pool.SpawnEffect(Singleton<GameObjectManager>.Ins.HeroSpawnEffect, characterCom.transform.position);
	}

	void OnCharacterDead(System.Type type, CharacterCom characterCom, CharacterCom murderer) {
		if (type == typeof(Hero)) {
			OnHeroDead(characterCom as Hero, murderer);
		}
		else if (type == typeof(Enemy)) {
			OnEnemyDead(characterCom as Enemy, murderer);
		}
	}

	void OnEnemyDead(Enemy enemy, CharacterCom murderer) {
		var reward = Client.Game.OnKillEnemy(enemy.enemyDef);

		DropItem.ShowDropItem(reward.DroppedItems, Camera.main.WorldToScreenPoint(enemy.transform.position));

		var go = Pool.SpawnEffect(Singleton<GameObjectManager>.Ins.coinEffectPrefab,
			enemy.characterSkill.mountPointsDic[MountPointType.Head].position,
			Quaternion.Euler(-90, 0, 0));
		var coinEffect = go.GetComponent<ParticleSystem>();
		// The particle count is the gold divided by 4, clamped to 0–40: 100 gold emits 25
		// particles, and 400 gold gives 100, capped to 40.
		coinEffect.Emit(Mathf.Clamp((int)reward.GoldReward / 4, 0, 40));
		uiInterface.GetCoin((int)reward.GoldReward);

		if (spawnDone) {
			bool isAllDead = true;
			foreach (var item in enemies) {
				if (item.characterHealth.isAlive) {
					isAllDead = false;
					break;
				}
			}
			if (isAllDead) {
				OnWaveFinish(enemy, roadLine.currentArea);
			}
		}
	}

	void OnHeroDead(Hero hero, CharacterCom murderer) {
		// Once the game is over, further deaths neither cost stars nor move control.
		if (gameManager.gameIsOver) return;
		levelStar--;
		// Only the controlled hero's death moves control, to the first living hero in array order;
		// if no hero is alive, the game fails.
		if (hero.isControled) {
			bool isExistAnotherAlive = false;
			for (int i = 0; i < Hero.heros.Length; i++) {
				Hero temp = Hero.heros[i];
				if (temp != null && temp.characterHealth.isAlive) {
					isExistAnotherAlive = true;
					temp.SetControled();
					LTHCamera.instance.SetTarget(temp, true);
					uiInterface.SelectHero(temp.index);
					break;
				}
			}
			if (!isExistAnotherAlive) {
				gameManager.GameFail();
			}
		}
	}

	public override void PauseGame () {
		Time.timeScale = 0;
	}

	public override void ResumeGame () {
		Time.timeScale = gameManager.TimeScale;
	}

	public override void OnLoadFinish () {
		gameManager.OnStartGame();
	}

	public override void OnStartGame () {
		gameManager.gameStarted = true;
		gameManager.ResumeHoldGame();
	}

	public override void GameWin (CharacterCom c) {
		HoldGame();
		LTHCamera.instance.SetTarget(c, true);
		LTHCamera.instance.lookAtForward = false;
		// GameWinDelay later recentres the camera and reports levelStar.
		TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
		FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
	}

	public override void GameWinDelay () {
		LTHCamera.instance.SetTarget(Hero.currentControledHero, true);
		LTHCamera.instance.lookAtForward = true;
		Client.Game.GameWin(levelStar);
	}

	public override void GameFail () {
		HoldGame();
		LTHCamera.instance.lookAtForward = false;
		TimeScaleTween.StartAnimation(gameManager.timeScaleCurve, gameManager.timeScaleTime);
		FOVTween.StartAnimation(gameManager.fovCurve, gameManager.fovTime);
		LTHLuminanceHolder.ins.StartAnim(gameManager.failCurve, gameManager.failCurveTime, false);
	}

	public override void GameFailDelay () {
		Client.Game.GameFail();
	}

	public override void GameTimeUp () {
		HoldGame();
	}

	public override void GameTimeUpDelay () {
		Client.Game.GameTimeUp();
	}

	void OnWaveFinish (CharacterCom lastCharacter, int waveCount) {
		gameManager.ResetTimer();
		gameManager.NotInBattle = true;
		Client.EventMgr.SendEvent(EventEnum.GameScene_EndWave, Client.Game.Mode, Client.Game.MapData.MapID, waveCount);
		var nextWaveCount = waveCount + 1;
		// The win comes when no next group exists or the next group has no enemies. For example,
		// with 3 groups, finishing area 2 gives next index 3 == Length; the short-circuit stops
		// enemygroups[3] from being read.
		if (enemygroups.Length == nextWaveCount || enemygroups[nextWaveCount].Enemys == null || enemygroups[nextWaveCount].Enemys.Length == 0) {
			roadLine.enabled = false;
			gameManager.StartCoroutine(AfterStoryGameWin(lastCharacter));
		}
		else {
			// Between waves, a potion is spawned from the last enemy killed for each living hero.
			for (int i = 0; i < Hero.heros.Length; i++) {
				var hero = Hero.heros[i];
				if (hero != null && hero.characterHealth.isAlive) {
					PotionHp.Spawn(lastCharacter, hero);
				}
			}
			gameManager.StartCoroutine(AfterStorySpawnEnemy(2));
		}
	}

	/// <summary>
	/// Waits a frame at a time while the game is held, marks battle as on, then waits delayTime in
	/// scaled time, so a timeScale of 0 stalls the wait. The UI wave number is currentArea + 1, a
	/// 1-based count.
	/// </summary>
	IEnumerator AfterStorySpawnEnemy(float delayTime) {
		while (gameManager.holdGame) yield return 0;
		gameManager.NotInBattle = false;
		spawnDone = false;
		yield return new WaitForSeconds(delayTime);
		OnSpawnEnemyFinish(roadLine.OpenNext(enemygroups));
		uiInterface.UpdateWave(roadLine.currentArea + 1);
	}

	IEnumerator AfterStoryGameWin (CharacterCom lastCharacter) {
		while (gameManager.holdGame) {
			yield return 0;
		}
		GameManager.ins.GameWin(lastCharacter);
	}

	public override void Update () {
		base.Update();
		// Between waves, hero debuffs are stripped every frame.
		if (gameManager.NotInBattle) {
			foreach (var hero in Hero.heros) {
				if (hero != null) {
					hero.characterBuff.RemoveDebuff();
				}
			}
		}
	}
}
}
