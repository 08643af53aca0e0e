/*
 * Keeps the characters present in the scene grouped by union, and caches hero prefabs and skill
 * objects for spawning. Spawn and death events from GameEvent, hooked in Start, add to and remove
 * from the static allCharacters map. The union, ally, enemy, nearest-enemy and sphere-overlap
 * queries scan that map through CharacterUtility's union tests. LoadPreloadPrefabs needs the
 * singleton's Awake to have created the caches first; InsCharacterFromPreload then clones from
 * them, and GetPreloadSkill fills the skill cache on demand. Query results are new dictionaries
 * but hold the same list objects as allCharacters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XPlugin.Update;

namespace Game
{
    /// <summary>
    /// 角色管理器（预加载，生成角色，获取特定组的角色）
    /// </summary>
    public class CharacterManager : Singleton<CharacterManager>
    {
        /// <summary>
        /// Keyed by the prefab name under update/hero/; InsCharacterFromPreload indexes it
        /// directly, so asking for a name that was not loaded first throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, CharacterCom> preloadedCharacter;

        /// <summary>
        /// Keyed by skillObjectName, so heroes naming the same skill share one entry.
        /// </summary>
        public Dictionary<string, SkillBase> preloadedSkillBase;

        protected override void Awake()
        {
            base.Awake();
            preloadedCharacter = new Dictionary<string, CharacterCom>();
            preloadedSkillBase = new Dictionary<string, SkillBase>();
        }

        void Start()
        {
            Singleton<GameEvent>.Ins.OnCharacterSpawn += OnSpawn;
            Singleton<GameEvent>.Ins.OnCharacterDead += OnCharacterDead;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            preloadedCharacter.Clear();
            // allCharacters is static and outlives this instance, so it is emptied here;
            // preloadedSkillBase is left as it is.
            allCharacters.Clear();
        }

        public static void LoadPreloadPrefabs(List<string> prefabs)
        {
            foreach (var li in prefabs)
            {
                // Each name must resolve to a prefab with a CharacterCom on its root, since the
                // component is read straight off it.
                var temp = UResources.Load<GameObject>("update/hero/" + li);
                var lc = temp.GetComponent<CharacterCom>();

                Singleton<CharacterManager>.Ins.preloadedCharacter[li] = lc;

                // Both attack slots and skill slots are cached; a skill name seen again is loaded
                // again and overwrites the earlier entry.
                foreach (var slot in lc.characterAttack.AttackSlots)
                {
                    string sbi = slot.skillObjectName;
                    Singleton<CharacterManager>.Ins.preloadedSkillBase[sbi] = GameObjectUtility.LoadSkillFromUpdate(sbi);
                }

                foreach (var skillSlot in lc.characterSkill.skillSlots)
                {
                    string sbi = skillSlot.skillObjectName;
                    Singleton<CharacterManager>.Ins.preloadedSkillBase[sbi] = GameObjectUtility.LoadSkillFromUpdate(sbi);
                }

            }
        }

        public static GameObject InsCharacterFromPreload(string prefabName, Vector3 pos, Quaternion rot)
        {
            return GameObject.Instantiate(Singleton<CharacterManager>.Ins.preloadedCharacter[prefabName].gameObject, pos, rot);
        }

        public static SkillBase GetPreloadSkill(string name)
        {
            // A miss loads the skill and stores it, so later calls with the same name hit the
            // cache.
            if (Singleton<CharacterManager>.Ins.preloadedSkillBase.ContainsKey(name))
            {
                return Singleton<CharacterManager>.Ins.preloadedSkillBase[name];
            }
            else
            {
                var re = GameObjectUtility.LoadSkillFromUpdate(name);
                Singleton<CharacterManager>.Ins.preloadedSkillBase[name] = re;
                return re;
            }
        }

        /// <summary>
        /// 获取所有在联盟中的角色
        /// </summary>
        public static Dictionary<CharacterUnion, List<CharacterCom>> allCharacters = new Dictionary<CharacterUnion, List<CharacterCom>>();

        /// <summary>
        /// Filters whole union buckets, not single characters; the returned lists are the live
        /// lists from allCharacters, so changing them changes the registry.
        /// </summary>
        public static Dictionary<CharacterUnion, List<CharacterCom>> GetAllInUnion(CharacterUnion union)
        {
            var find = new Dictionary<CharacterUnion, List<CharacterCom>>();
            foreach (var li in allCharacters)
            {
                if (CharacterUtility.IsInUnion(union, li.Key))
                {
                    find.Add(li.Key, li.Value);
                }
            }
            return find;
        }

        public static Dictionary<CharacterUnion, List<CharacterCom>> GetAllAlly(CharacterCom c)
        {
            var find = new Dictionary<CharacterUnion, List<CharacterCom>>();
            foreach (var li in allCharacters)
            {
                if (CharacterUtility.IsAlly(c, li.Key))
                {
                    find.Add(li.Key, li.Value);
                }
            }
            return find;
        }

        public static CharacterCom GetAliveAlly(CharacterCom c)
        {
            // Returns the first living ally in dictionary and list order, not the nearest; null
            // when no ally is alive.
            var find = GetAllAlly(c);
            foreach (var li in find.Values)
            {
                foreach (var lli in li)
                {
                    if (lli.characterHealth.isAlive)
                    {
                        return lli;
                    }
                }
            }

            return null;
        }

        public static Dictionary<CharacterUnion, List<CharacterCom>> GetAllEnemy(CharacterCom c)
        {
            var find = new Dictionary<CharacterUnion, List<CharacterCom>>();
            foreach (var li in allCharacters)
            {
                if (CharacterUtility.IsEnemy(c, li.Key))
                {
                    find.Add(li.Key, li.Value);
                }
            }
            return find;
        }

        /// <summary>
        /// 找到最近的敌人
        /// </summary>
        public static CharacterCom FindNearstEneny(CharacterCom c)
        {
            var all = GetAllEnemy(c);
            CharacterCom nearst = null;
            // Starting at infinity lets the first enemy win; the strict comparison keeps the
            // earlier one on equal distance, and null comes back when there are no enemies.
            float distance = float.PositiveInfinity;
            foreach (var li in all.Values)
            {
                foreach (var lli in li)
                {
                    var d = Vector3.Distance(c.transform.position, lli.transform.position);
                    if (d < distance)
                    {
                        distance = d;
                        nearst = lli;
                    }
                }
            }

            return nearst;
        }

        /// <summary>
        /// 返回与指定union联盟碰撞的角色的词典
        /// </summary>
        public static void OverlapSphere(Vector3 pos, float radius, CharacterUnion union, ref Dictionary<CharacterUnion, List<CharacterCom>> outDic)
        {
            // The caller's dictionary is cleared first, so the same one can be passed on every
            // call.
            outDic.Clear();
            foreach (var li in allCharacters)
            {
                if (CharacterUtility.IsInUnion(li.Key, union))
                {
                    var temp = new List<CharacterCom>();
                    foreach (var lli in li.Value)
                    {
                        if (lli != null)
                        {
                            // A character counts when its position is within radius plus its
                            // skinRadius, e.g. radius 3 and skinRadius 0.5 accept one 3.4 away.
                            // Inactive objects are skipped.
                            if (lli.gameObject.activeSelf && Vector3.Distance(pos, lli.transform.position) <= radius + lli.characterHealth.skinRadius)
                            {
                                temp.Add(lli);
                            }
                        }
                        else
                        {
                            // Null entries are only logged; they stay in the list.
                            Debug.LogWarning("角色列表中出现了奇怪的丢失");
                        }
                    }

                    // Unions without a hit are left out, so an empty result means nothing was
                    // found.
                    if (temp.Count > 0)
                        outDic.Add(li.Key, temp);
                }
            }
        }

        /// <summary>
        /// 返回与指定union联盟碰撞的角色的词典
        /// </summary>
        public static Dictionary<CharacterUnion, List<CharacterCom>> OverlapSphere(Vector3 pos, float radius, CharacterUnion union)
        {
            var all = new Dictionary<CharacterUnion, List<CharacterCom>>();
            OverlapSphere(pos, radius, union, ref all);
            return all;
        }

        /// <summary>
        /// Creates the union's bucket on first use and ignores repeat spawns, so a character is
        /// never listed twice in one union.
        /// </summary>
        private static void TryAddCharacter(CharacterState c)
        {
            List<CharacterCom> temp;
            allCharacters.TryGetValue(c.characterState.union, out temp);
            if (temp == null)
            {
                temp = new List<CharacterCom>() { c };
                allCharacters.Add(c.characterState.union, temp);
            }
            else
            {
                if (!temp.Contains(c))
                {
                    temp.Add(c);
                }
            }
        }

        static void OnSpawn(Type type, CharacterCom com)
        {
            TryAddCharacter(com.characterState);
        }

        static void OnCharacterDead(Type type, CharacterCom com, CharacterCom arg3)
        {
            if (allCharacters.ContainsKey(com.characterState.union))
            {
                // Removes the characterState object, the same object TryAddCharacter stored on
                // spawn; a character that was never registered is simply not found.
                allCharacters[com.characterState.union].Remove(com.characterState);
            }
        }
    }
}
