/*
 * Tracks one participant in the fake world boss fight, local or not. It cycles through a roster of
 * heroes, counts down revive timers in Update, and keeps damage in three buckets. Damage the local
 * player deals builds up in DamageOnClient, moves to DamageOnBuffer while a report is in flight,
 * and lands in DamageOnServer once the server confirms it. A failed report moves the damage back
 * to DamageOnClient. For the local player, a coroutine reports damage during the fight, and
 * OnHeroDead reports the rest when the last hero falls. OnHeroDead sets a wait state and timer,
 * Update counts it down, and SpawnNextHero then places the next hero from HeroInfos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Extensions;
using XPlugin.Security.AntiCheatValue;
using XPlugin.Update;
using Time = UnityEngine.Time;

namespace Game
{
    public class FakeWorldBossPlayer
    {
        /// <summary>
        /// Playing means a hero is on the field. The two wait states count _cdTimer down in Update.
        /// WaitClientCallback leaves Update idle while the local team's restart request is pending.
        /// </summary>
        public enum State
        {
            Playing,
            WaitHeroCD,
            WaitTeamCD,
            WaitClientCallback
        }

        public State state;
        /// <summary>
        /// Holds the seconds left on the current hero or team revive wait. OnGemRevive sets it to
        /// zero, so the wait ends on the next Update.
        /// </summary>
        private float _cdTimer;

        public HeroInfo[] HeroInfos;
        public string PlayerId;
        public string PlayerName;
        public bool IsMine;
        /// <summary>
        /// Indexes into HeroInfos for the hero to spawn next, and is reset to 0 when the whole team
        /// revives.
        /// </summary>
        private int _currentHeroIndex;

        public Character CurrentHero;

        public clong DamageOnClient;//本次战斗中客户端累积造成的伤害
        public clong DamageOnBuffer;//正在上报的伤害
        public clong DamageOnServer;//历史战斗中客户端累积造成的伤害

        public FakeWorldBossPlayer(string playerId, string playerName, HeroInfo[] heroInfos, bool isMine)
        {
            PlayerId = playerId;
            PlayerName = playerName;
            HeroInfos = heroInfos;
            IsMine = isMine;
            _currentHeroIndex = 0;
            // Hooks Update into GameManager's update event, because this plain class has no Unity
            // update callback of its own.
            GameManager.ins.update += Update;
            if (isMine)
            {
                // Seeds the confirmed bucket with the local player's damage already recorded in
                // worldBossInfo, so TotalDamage counts earlier fights.
                DamageOnServer = GameModeFakeWorldBoss.Ins.worldBossInfo.MyDamage;
                
                Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_GemRevive, OnGemRevive);
                Client.EventMgr.AddListener(EventEnum.Game_GuildBoss_GemRevive, OnGemRevive);
                // Runs the reporting loop on the game mode's MonoBehaviour, because this class
                // cannot start coroutines itself.
                GameModeFakeWorldBoss.Ins.StartCoroutine(ReportDamage());
            }
        }

        public long TotalDamage()
        {
            return DamageOnClient + DamageOnBuffer + DamageOnServer;
        }
        
        /// <summary>
        /// Waits 5 seconds, then checks once a second until at least 100 unreported damage has
        /// built up. It sends that amount and ends, and the request callback starts a fresh
        /// ReportDamage, so at most one report from this loop is in flight at a time.
        /// </summary>
        IEnumerator ReportDamage()
        {
            yield return new WaitForSeconds(5);
            while (true)
            {
                if (DamageOnClient >= 100)
                {
                    var req = new JArray();
                    req.Add(GameModeFakeWorldBoss.Ins.worldBossInfo.ID);

                    // Moves the whole client amount into the buffer before sending, so damage
                    // dealt while the request is pending keeps adding to DamageOnClient and is not
                    // counted twice. For example, client 250 and buffer 0 become client 0 and
                    // buffer 250.
                    long currentDamage = DamageOnClient;
                    DamageOnClient -= currentDamage;
                    DamageOnBuffer += currentDamage;
                    
                    req.Add(currentDamage);
                    WsClient.Ins.AddPack(new PackItem()
                    {
                        M = GameModeFakeWorldBoss.Ins.ModeName,
                        A = "ReportDamage",
                        P = req , NotShowWaiting = true, CallBack = delegate(PackItem item)
                        {
                            // Covers a game mode torn down before the reply arrives; returning
                            // here also stops the loop, because no new coroutine is started.
                            if (GameModeFakeWorldBoss.Ins == null)
                                return;
                            if (item.Success)
                            {
                                DamageOnServer += currentDamage;
                                DamageOnBuffer -= currentDamage;
                                // Replaces the boss-wide total, which
                                // FakeWorldBossDamageInfo.Damage builds on, with the first value
                                // of the reply.
                                GameModeFakeWorldBoss.Ins.worldBossInfo.TotalDamage = item.Msg[0].AsLong();

                                Debug.Log("汇报伤害成功"+TotalDamage());
                            }
                            else
                            {
                                Debug.LogError("汇报伤害失败"+item.ErrorMsg);
                                // Puts the amount back into the client bucket on failure, so the
                                // next report retries it.
                                DamageOnBuffer -= currentDamage;
                                DamageOnClient +=currentDamage;
                            }
                        // Restarts the loop whether the report succeeded or failed, beginning
                        // again with the 5-second wait.
                        GameModeFakeWorldBoss.Ins.StartCoroutine(ReportDamage());
                        }
                    });
                    yield break;
                }

                yield return new WaitForSeconds(1);
            }
        }

        public void OnGameOver()
        {
            if (IsMine)
            {
                Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_GemRevive, OnGemRevive);
                Client.EventMgr.RemoveListener(EventEnum.Game_GuildBoss_GemRevive, OnGemRevive);
            }
        }

        /// <summary>
        /// Sets the timer to zero for either gem revive event, so a running hero or team wait ends
        /// on the next Update.
        /// </summary>
        void OnGemRevive(EventEnum eventEnum, params object[] objects)
        {
            _cdTimer = 0;
        }

        void Update()
        {
            switch (state)
            {
                case State.WaitHeroCD:
                {
                    if (IsMine)
                    {
                        // Rounds the shown time up to whole seconds: 2.3 seconds left displays 3,
                        // and 0.1 displays 1.
                        GameModeFakeWorldBoss.Ins.uiInterface.UpdateWaitingTime((int)_cdTimer + 1);
                    }

                    // Uses unscaled time so the countdown stays in real time even if
                    // Time.timeScale is changed.
                    _cdTimer -= Time.unscaledDeltaTime;
                    if (_cdTimer <= 0)
                    {
                        state = State.Playing;
                        if (IsMine)
                        {
                            GameModeFakeWorldBoss.Ins.uiInterface.CloseWaitingTime();
                        }

                        SpawnNextHero(false);
                    }
                    break;
                }
                case State.WaitTeamCD:
                {
                    if (IsMine)
                    {
                        GameModeFakeWorldBoss.Ins.uiInterface.UpdateTeamWaitingTime((int)_cdTimer + 1);
                    }
                   
                    _cdTimer -= Time.unscaledDeltaTime;
                    if (_cdTimer <= 0)
                   
                    {
                        // Keeps the local player in WaitClientCallback until worldBossInfo.Start
                        // reports success; on false the state stays there and Update does nothing
                        // more. Other players restart at once.
                        if (IsMine)
                        {
                            state = State.WaitClientCallback;
                            GameModeFakeWorldBoss.Ins.worldBossInfo.Start(result =>
                            {
                                if (result)
                                {
                                    state = State.Playing;
                                    GameModeFakeWorldBoss.Ins.UpdateWorldBossBuffs();
                                    GameModeFakeWorldBoss.Ins.uiInterface.CloseTeamWaitingTime();
                                    // Restarts the roster from the first hero.
                                    _currentHeroIndex = 0;
                                    SpawnNextHero(false);
                                }
                            });
                        }
                        else
                        {
                            state = State.Playing;
                            _currentHeroIndex = 0;
                            SpawnNextHero(false);
                        }
                    }
                    break;
                }
                case State.Playing:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Advances to the next hero. After the last hero falls the player enters WaitTeamCD;
        /// otherwise it enters WaitHeroCD with the single-hero revive time. For the local player,
        /// the team wait starts only after BattleOver succeeds.
        /// </summary>
        public void OnHeroDead(CharacterCom murderer)
        {
            CurrentHero = null;
            _currentHeroIndex ++;
            if (_currentHeroIndex >= HeroInfos.Length)//小队死亡
            {
                // Shifts the buckets as ReportDamage does: the unreported amount is held in
                // DamageOnBuffer until BattleOver answers.
                long currentDamage = DamageOnClient;
                DamageOnClient -= currentDamage;
                DamageOnBuffer += currentDamage;
                
                if (IsMine)
                {
                    GameModeFakeWorldBoss.Ins.worldBossInfo.BattleOver(currentDamage, result => {
                        if (result)
                        {
                            DamageOnServer += currentDamage;
                            DamageOnBuffer -= currentDamage;
                            
                            state = State.WaitTeamCD;
                            _cdTimer = Client.WorldBoss.TeamReviveCD;
                            GameModeFakeWorldBoss.Ins.uiInterface.ShowTeamWaitingTime((int)_cdTimer +1);
                        }
                        else
                        {
                            // Returns damage to the client bucket on failure and leaves the state
                            // unchanged, so no team countdown starts.
                            DamageOnBuffer -= currentDamage;
                            DamageOnClient += currentDamage;
                        }
                    });
                }
                else
                {
                    // Starts the team countdown at once for other players, with no server round
                    // trip.
                    state = State.WaitTeamCD;
                    _cdTimer = Client.WorldBoss.TeamReviveCD;
                }
            }
            else
            {
                state = State.WaitHeroCD;
                _cdTimer = Client.WorldBoss.HeroReviveCD;
                if (IsMine)
                {
                    GameModeFakeWorldBoss.Ins.uiInterface.ShowWaitingTime((int)_cdTimer + 1);
                }
            }
        }

        /// <summary>
        /// Instantiates the prefab of HeroInfos[_currentHeroIndex] at a random player spawn point,
        /// so _currentHeroIndex must be below HeroInfos.Length. The local hero becomes the
        /// controlled hero and the camera is set up; others become WorldBossOtherHero. Both get
        /// magic and physics immunity for HeroGodTime.
        /// </summary>
        public void SpawnNextHero(bool fakeAlreadyInRoom)
        {
            var spawn = Singleton<WorldBossRoadLine>.Ins.PlayerSpawnPoint.GetRandomSpawn();
            var pos = spawn.position;
            var rot = spawn.rotation;
            if (fakeAlreadyInRoom)
            {
                spawn = Singleton<WorldBossRoadLine>.Ins.PlayerSpawnPoint.GetRandomSpawn();
            }
            HeroInfo heroInfo = HeroInfos[_currentHeroIndex];
            var pb = UResources.Load<GameObject>("update/hero/" + heroInfo.Data.Prefab);
            var o = GameObject.Instantiate(pb, pos, rot);
            if (IsMine)
            {
                Hero hero = Hero.CreateHero(o, heroInfo, 0);
                hero.SetNickName(PlayerName);
                CurrentHero = hero.c;
                Hero.currentControledHero = hero;
                
                // 锁定视角
                LTHCamera.instance.SetAngleY(Client.Game.MapInfo.LevelData.EnemyGroups[0].Camera);
                LTHCamera.instance.height = 2.5f;
                LTHCamera.instance.attackStateDistance = 25;
                LTHCamera.instance.idleStateDistance = 20;
                LTHCamera.instance.AngleX = 30;
                LTHCamera.instance.SetAngleY(270);
                LTHCamera.instance.SetTarget(Hero.heros[0]);
            }
            else
            {
                WorldBossOtherHero otherPlayer = WorldBossOtherHero.SetPrefabToWorldBossOtherPlayer(o);
                otherPlayer.c.ApplyAttr(heroInfo, false);
                otherPlayer.SetNickName(PlayerName);
                CurrentHero = otherPlayer.c;
                if (fakeAlreadyInRoom)
                {
                    // Shows another player as already hurt when fakeAlreadyInRoom is set, with HP
                    // at a random 30% to 100% of HPMax.
                    otherPlayer.characterHealth.SetHPSafe(UnityEngine.Random.Range(0.3f, 1f) * otherPlayer.characterHealth.HPMax);
                }
            }
            // Gives spawn protection: both immunities last HeroGodTime, and only the magic one
            // shows the common invincible effect.
            BuffImmunityMagic.ImmunityMagic(CurrentHero.characterHealth,
                GameModeFakeWorldBoss.Ins.mod.HeroGodTime, 100, 0, Singleton<GameObjectManager>.Ins.commonInvicibleEffect);
            BuffImmunityPhysics.ImmunityPhysics(CurrentHero.characterHealth,
                GameModeFakeWorldBoss.Ins.mod.HeroGodTime, 100, 0, string.Empty);
        }

        /// <summary>
        /// Destroys only the hero on the field; the event listeners are removed separately by
        /// OnGameOver for the local player.
        /// </summary>
        public void Leave()
        {
            if (CurrentHero != null)
            {
                GameObject.Destroy(CurrentHero.gameObject);
            }
        }
    }
}
