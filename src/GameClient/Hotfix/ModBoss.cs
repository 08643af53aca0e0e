/*
 * Abstract base for boss-battle modules. Subclasses supply the function entry, the revive,
 * invincibility and stun timings, the match rule, and the server calls that load and save a team.
 * The base holds the shared Team and a buff table. Because the buff dictionary is static, every
 * subclass instance reads the same entries, and the getters hand out new or filtered lists rather
 * than the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using XPlugin.Data.Json;
using XLua;

namespace GameClient
{
    [Hotfix] public abstract class ModBoss : ClientModule {
        public TeamInfo Team;
        public abstract SystemFunc GetFunc();
        // 战士死亡到复活时间
        public abstract int HeroReviveCD {  get; }
        // 复活无敌时间
        public abstract int HeroGodTime { get; }
        // 整队死亡到复活时间
        public abstract int TeamReviveCD { get; }
        // boss攻击击晕战士的失效时间
        public abstract int BossFaintTime {  get; }

        public abstract string MatchRule {get;}
        public abstract void GetTeam(Action<bool> onDone = null);
        public abstract void SetTeam(TeamInfo team, Action<bool> onDone = null);
        protected ModBoss() {
        }
        public SystemFunc GetAutoReviveFunc() {
            return Client.FuncMgr.GetFunc("WorldBoss.AutoRevive");
        }
        /// <summary>
        /// Static, so it is shared by all boss modules rather than owned by one instance.
        /// </summary>
        protected static Dictionary<int, BossBuff> buffList = new Dictionary<int, BossBuff>();
        public BossBuff GetBuff(int buffID) {
            BossBuff ret;
            // An unknown buffID leaves ret at its default value, which is returned as is.
            buffList.TryGetValue(buffID, out ret);
            return ret;
        }
        public List<BossBuff> GetBuffList() {
            return new List<BossBuff>(buffList.Values);
        }
        public List<BossBuff> GetActiveBuffList() {
            var ret = new List<BossBuff>();
            foreach (var buff in buffList.Values) {
                // Only buffs whose CanActivate is true are kept; the result is a fresh list each
                // call.
                if (buff.CanActivate) ret.Add(buff);
            }
            return ret;
        }
    }
}
