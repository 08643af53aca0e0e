/*
 * Tracks, for one character, how much threat each enemy has built up, and picks the enemy with the
 * most. The constructor enters every current enemy at zero. After that, the global spawn and death
 * events keep the table current, and threat is added whenever an enemy hurts the user. Those event
 * handlers are removed again when the user dies. SetFactor decides by game mode whether threat
 * counts at all. GetMaxHatredCharacter reads the table through GetHatred, which adds each target's
 * own base threat and lets a taunt buff override everything.
 */
using GameClient;
using System.Collections.Generic;

namespace Game
{
    public class Hatred
    {
        public XPlugin.Security.AntiCheatValue.cfloat BaseHatredValue;

        public XPlugin.Security.AntiCheatValue.cfloat HatredEarning;

        public bool TakeEffect;

        /// <summary>
        /// Keyed by each enemy's characterHealth. Entries come only from the constructor or the
        /// spawn event, and Add requires the key to be absent.
        /// </summary>
        public Dictionary<CharacterCom, float> HatredDict;

        public CharacterCom User;

        public Hatred(CharacterCom user)
        {
            User = user;

            BaseHatredValue = user.characterState.heroInfo.Data.BaseHatred;
            HatredEarning = user.characterState.heroInfo.Data.AttackHatred;

            HatredDict = new Dictionary<CharacterCom, float>();

            Dictionary<CharacterUnion, List<CharacterCom>> temp = CharacterManager.GetAllEnemy(user);

            foreach (List<CharacterCom> enemylist in temp.Values)
            {
                foreach (CharacterCom c in enemylist)
                {
                    HatredDict.Add(c.characterHealth, 0);
                }
            }

            Singleton<GameEvent>.Ins.OnCharacterSpawn += OnCharacterSpawn;
            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;

            // Unsubscribing on the user's death stops this table from reacting to global spawn and
            // death events after its owner is gone.
            user.characterHealth.doDeath += (murderer) =>
            {
                Singleton<GameEvent>.Ins.OnCharacterSpawn -= OnCharacterSpawn;
                Singleton<GameEvent>.Ins.OnCharacterDead -= OnCharacterDead;
            };

            user.characterHealth.doHurt += (suffer, damage, murderer, magic, critical, args) =>
            {
                // Damage from a source not in the table, such as a non-enemy, adds nothing.
                if (HatredDict.ContainsKey(murderer))
                {
                    //改成部分加公式，具体数值策划来配置
                    HatredDict[murderer] += GameFormula.CalcHatred(user, murderer, damage);
                }
            };

            // Runs last so the mode-specific values override those just read from hero data.
            SetFactor();
        }

        void OnCharacterDead(System.Type type, CharacterCom c, CharacterCom murderer)
        {
            if (HatredDict.ContainsKey(c.characterHealth))
            {
                HatredDict.Remove(c.characterHealth);
            }
        }

        void OnCharacterSpawn(System.Type type, CharacterCom c)
        {
            if (CharacterUtility.IsEnemy(User, c))
            {
                HatredDict.Add(c.characterHealth, 0);
            }
        }

        void SetFactor()
        {
            // In Campaign and Trial, player-tagged characters keep their data values, while any
            // other character gets base 0 and earning 1. Modes not listed here leave TakeEffect at
            // false.
            switch (GameManager.ins.GameMode)
            {
                case GameMode.Campaign:
                case GameMode.Trial:
                    if (User.CompareTag(LayerManager.ins.playerTag))
                    {
                        TakeEffect = true;
                    }
                    else
                    {
                        TakeEffect = true;
                        BaseHatredValue = 0;
                        HatredEarning = 1;
                    }
                    break;
                case GameMode.Arena:
                case GameMode.GuildAcross:
                case GameMode.Mine:
                    TakeEffect = true;
                    break;
                case GameMode.MeleePVP:
                    TakeEffect = false;
                    break;
            }
        }

        float GetHatred(CharacterCom target)
        {
            // A taunt buff on the user forces its source to the top, since infinity beats every
            // finite threat.
            if (User.characterBuff.buffSarcasm.isAffect && target.characterHealth == User.characterBuff.buffSarcasm.source.characterHealth)
            {
                return float.PositiveInfinity;
            }

            if (TakeEffect)
            {
                // Adds the target's own BaseHatredValue to what the target has dealt to this user.
                // For example, base 10 with 5 earned gives 15, which loses to base 20 with 0
                // earned.
                return target.characterAttack.Hatred.BaseHatredValue + HatredDict[target.characterHealth];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 返回仇恨值最大的敌人
        /// </summary>
        /// <returns></returns>
        public CharacterCom GetMaxHatredCharacter()
        {
            // Starting at 0 with a strict comparison means only positive threat can win. With
            // TakeEffect false and no taunt every value is 0, so null is returned, as it also is
            // for an empty table. Ties keep the first key found.
            float value = 0;
            CharacterCom character = null;
            foreach (CharacterCom c in HatredDict.Keys)
            {
                float tempValue = GetHatred(c);
                if (tempValue > value)
                {
                    value = tempValue;
                    character = c;
                }
            }
            return character;
        }
    }
}
