/*
 * Models a team as an ordered list of hero slots, where null marks an empty slot, together with
 * the combo skill, artifact and buff list tied to it. With a positive herosLimit, EnsureAmount
 * pads or trims the list to exactly that length; at zero or below it drops empty slots instead.
 * With autoArrange on, EnsureArrange pushes empty slots to the end. Most roster changes finish
 * with these two calls and FindComboSkill, so the slot rules and the combo skill stay current.
 * Teams load from hero-ID lists or JSON, and MakeExtraEffect and RemoveExtraEffect apply or
 * withdraw artifact and buff effects on the heroes.
 */
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using XLua;

namespace GameClient
{
    public class TeamInfo
    {
        public List<HeroInfo> Heros;
        public ComboSkillInfo ComboSkill;
        public ArtifactInfo Artifact;
        public List<BuffInfo> BuffInfos;
        /// <summary>
        /// Positive values fix the slot count; 0 lets heroes be appended without a cap.
        /// </summary>
        protected int herosLimit;
        /// <summary>
        /// When true, empty slots are kept after all heroes.
        /// </summary>
        protected bool autoArrange;

        private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        private static __Gen_Hotfix_Delegate9 _c__Hotfix1_ctor;
        private static __Gen_Hotfix_Delegate9 _c__Hotfix2_ctor;
        private static __Gen_Hotfix_Delegate4 __Hotfix0_get_HerosLimit;
        private static __Gen_Hotfix_Delegate5 __Hotfix0_set_HerosLimit;
        private static __Gen_Hotfix_Delegate10 __Hotfix0_get_AutoArrange;
        private static __Gen_Hotfix_Delegate66 __Hotfix0_set_AutoArrange;
        private static __Gen_Hotfix_Delegate333 __Hotfix0_get_Leader;
        private static __Gen_Hotfix_Delegate4 __Hotfix0_get_ActualCount;
        private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TotalCount;
        private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TotalBattlePoint;
        private static __Gen_Hotfix_Delegate10 __Hotfix0_get_HasWorkingHero;
        private static __Gen_Hotfix_Delegate352 __Hotfix0_GetHero;
        private static __Gen_Hotfix_Delegate353 __Hotfix0_SetHero;
        private static __Gen_Hotfix_Delegate354 __Hotfix1_SetHero;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_SetHeros;
        private static __Gen_Hotfix_Delegate237 __Hotfix0_RemoveHero;
        private static __Gen_Hotfix_Delegate355 __Hotfix0_GetIDList;
        private static __Gen_Hotfix_Delegate312 __Hotfix0_GetHeros;
        private static __Gen_Hotfix_Delegate237 __Hotfix0_IsInTeam;
        private static __Gen_Hotfix_Delegate249 __Hotfix0_GetComboSkillEffectParam;
        private static __Gen_Hotfix_Delegate11 __Hotfix0_IsSame;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_ApplyTo;
        private static __Gen_Hotfix_Delegate31 __Hotfix0_ToJson;
        private static __Gen_Hotfix_Delegate8 __Hotfix0_ToJsonStr;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_Reset;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_LoadHero;
        private static __Gen_Hotfix_Delegate9 __Hotfix1_LoadHero;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_LoadComboSkill;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_FindComboSkill;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_LoadArtifact;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_MakeArtifactEffect;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_RemoveArtifactEffect;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_LoadBuff;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_MakeBuffEffect;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_RemoveBuffEffect;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_MakeExtraEffect;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_RemoveExtraEffect;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_EnsureAmount;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_EnsureArrange;

        public TeamInfo()
        {
            Heros = new List<HeroInfo>();
            BuffInfos = new List<BuffInfo>();
            // The default limit is 3, so Reset below leaves three empty slots: [null, null, null].
            herosLimit = 3;

            Reset();
			if (_c__Hotfix0_ctor != null) {
				_c__Hotfix0_ctor(this);
				return;
			}
		}

        #region Json

        public TeamInfo(XPlugin.Data.Json.JObject json)
        {
            Heros = new List<HeroInfo>();
            BuffInfos = new List<BuffInfo>();
            herosLimit = 3;

            // The limit is set through the property before heroes load, so LoadHero pads or trims
            // to the saved limit. The property's EnsureAmount only runs if the saved limit differs
            // from 3.
            HerosLimit = json["HerosLimit"].AsInt();
            AutoArrange = json["AutoArrange"].AsBool();
            LoadHero(json["Heros"].AsArray());
			if (_c__Hotfix1_ctor != null) {
				_c__Hotfix1_ctor(this, json);
				return;
			}
		}

        public TeamInfo(TeamInfo other)
        {
            Heros = new List<HeroInfo>();
            BuffInfos = new List<BuffInfo>();
            herosLimit = 3;

            // Shallow copy: the slots share HeroInfo instances with other. Artifact and BuffInfos
            // are not copied, and no Ensure step runs.
            Heros.AddRange(other.Heros);
            ComboSkill = other.ComboSkill;
            herosLimit = other.herosLimit;
            autoArrange = other.autoArrange;
			if (_c__Hotfix2_ctor != null) {
				_c__Hotfix2_ctor(this, other);
				return;
			}
		}

        #endregion

        #region 属性

        public int HerosLimit
        {
            get
            {
				if (__Hotfix0_get_HerosLimit != null) {
					return __Hotfix0_get_HerosLimit(this);
				}

                return herosLimit;
			}
            set
            {
				if (__Hotfix0_set_HerosLimit != null) {
					__Hotfix0_set_HerosLimit(this, value);
					return;
				}

                // Only a changed value re-sizes the list. For example, going from 3 to 2 with [A,
                // B, C] trims to [A, B].
                if (herosLimit != value)
                {
                    herosLimit = value;
                    EnsureAmount();
                }
            }
        }

        public bool AutoArrange
        {
            get
            {
				if (__Hotfix0_get_AutoArrange != null) {
					return __Hotfix0_get_AutoArrange(this);
				}

                return autoArrange;
			}
            set
            {
				if (__Hotfix0_set_AutoArrange != null) {
					__Hotfix0_set_AutoArrange(this, value);
					return;
				}

                // Turning it on compacts immediately. Turning it off leaves the current order
                // unchanged.
                if (autoArrange != value)
                {
                    autoArrange = value;
                    EnsureArrange();
                }
            }
        }

        public HeroInfo Leader
        {
            get
            {
				if (__Hotfix0_get_Leader != null) {
					return __Hotfix0_get_Leader(this);
				}

                // This is slot 0 even when that slot is empty, so the result can be null. An empty
                // list, possible only at limit 0, throws.
                return Heros[0];
			}
        }

        public int ActualCount
        {
            get
            {
				if (__Hotfix0_get_ActualCount != null) {
					return __Hotfix0_get_ActualCount(this);
				}

                int sum = 0;
                // Counts filled slots only; [A, null, B] gives 2, while TotalCount gives 3.
                Heros.ForEach((el) => { sum += (el != null) ? 1 : 0; });
                return sum;
			}
        }

        public int TotalCount
        {
            get
            {
				if (__Hotfix0_get_TotalCount != null) {
					return __Hotfix0_get_TotalCount(this);
				}

                return Heros.Count;
			}
        }

        public int TotalBattlePoint
        {
            get
            {
				if (__Hotfix0_get_TotalBattlePoint != null) {
					return __Hotfix0_get_TotalBattlePoint(this);
				}

                int sum = 0;
                foreach (var hero in Heros)
                {
                    if (hero == null)
                        continue;

                    // Each hero's value is cast to int before adding, so any fractional part is
                    // dropped per hero.
                    sum += (int)hero.BattlePoint;
                }
                return sum;
			}
        }

        public bool HasWorkingHero
        {
            get
            {
				if (__Hotfix0_get_HasWorkingHero != null) {
					return __Hotfix0_get_HasWorkingHero(this);
				}

                foreach (var hero in Heros)
                {
                    if (hero != null && hero.IsWorking)
                        return true;
                }
                return false;
			}
        }

        #endregion

        #region 设置团队

        public HeroInfo GetHero(int index)
        {
			if (__Hotfix0_GetHero != null) {
				return __Hotfix0_GetHero(this, index);
			}

            // A negative index is not guarded and throws from the list indexer.
            if (index < Heros.Count)
                return Heros[index];
            else return null;
		}

        public int SetHero(int heroID, int index = -1)
        {
			if (__Hotfix0_SetHero != null) {
				return __Hotfix0_SetHero(this, heroID, index);
			}

            // Looks the ID up among the player's own heroes; a null result makes the overload
            // below return -1.
            return SetHero(Client.Me.GetMyHero(heroID), index);
		}

        public int SetHero(HeroInfo heroInfo, int index = -1)
        {
			if (__Hotfix1_SetHero != null) {
				return __Hotfix1_SetHero(this, heroInfo, index);
			}

			if (heroInfo == null)
                return -1;

            // An explicit index replaces that slot. Past the end, it is only allowed at limit 0,
            // where List.Insert accepts just index == Count.
            if (index >= 0)
            {
                if (index >= Heros.Count)
                {
                    if (herosLimit == 0)
                        Heros.Insert(index, heroInfo);
                    else return -1;
                }
                else
                {
                    Heros[index] = heroInfo;
                }

                EnsureArrange();
                FindComboSkill();
                // Returns the requested index even though EnsureArrange may have moved the hero.
                // With autoArrange, [A, null, null] and index 2 gives [A, B, null] but still
                // returns 2.
                return index;
            }

            // With no index, the hero fills the first empty slot.
            for (int i = 0; i < Heros.Count; ++i)
            {
                if (Heros[i] == null)
                {
                    Heros[i] = heroInfo;
                    EnsureArrange();
                    FindComboSkill();
                    return i;
                }
            }

            // Appending is only allowed at limit 0; a full, fixed-size team returns -1 and is left
            // unchanged.
            if (herosLimit == 0)
            {
                Heros.Add(heroInfo);
                FindComboSkill();
                return Heros.Count - 1;
            }

            return -1;
        }

        public void SetHeros(List<HeroInfo> heros)
        {
			if (__Hotfix0_SetHeros != null) {
				__Hotfix0_SetHeros(this, heros);
				return;
			}

            // Copies the given list so later changes by the caller do not alter the team. The list
            // is then compacted, sized, and the combo skill recomputed.
            Heros = new List<HeroInfo>(heros);
            EnsureArrange();
            EnsureAmount();
            FindComboSkill();
        }

        public bool RemoveHero(int index)
        {
			if (__Hotfix0_RemoveHero != null) {
				return __Hotfix0_RemoveHero(this, index);
			}

            // False when the index is past the end or the slot is already empty. At limit 0,
            // EnsureAmount then removes the emptied slot entirely.
            if (index < Heros.Count && Heros[index] != null)
            {
                Heros[index] = null;
                EnsureArrange();
                EnsureAmount();
                FindComboSkill();
                return true;
            }
            return false;
        }

        public List<int?> GetIDList()
        {
			if (__Hotfix0_GetIDList != null) {
				return __Hotfix0_GetIDList(this);
			}

            // Keeps slot positions, using null for empty slots; LoadHero(List<int?>) rebuilds the
            // same layout from this list.
            List<int?> idList = new List<int?>();
            for (int i = 0; i < Heros.Count; ++i)
            {
                if (Heros[i] != null)
                    idList.Add(Heros[i].Data.ID);
                else idList.Add(null);
            }
            return idList;
        }

        public List<HeroInfo> GetHeros()
        {
			if (__Hotfix0_GetHeros != null) {
				return __Hotfix0_GetHeros(this);
			}

            // Returns a compacted copy: [A, null, B] gives [A, B].
            var heroList = new List<HeroInfo>(Heros);
            heroList.RemoveAll((h) => h == null);
            return heroList;
        }

        #endregion

        public bool IsInTeam(int heroId)
        {
			if (__Hotfix0_IsInTeam != null) {
				return __Hotfix0_IsInTeam(this, heroId);
			}

            foreach (var el in Heros)
            {
                if (el != null && el.Data.ID == heroId)
                    return true;
            }
            return false;
        }

        public float? GetComboSkillEffectParam(int index)
        {
			if (__Hotfix0_GetComboSkillEffectParam != null) {
				return __Hotfix0_GetComboSkillEffectParam(this, index);
			}

            if (ComboSkill == null)
                return null;
            // Null when the team has no combo skill; otherwise reads the combo skill's effect
            // parameter at index.
            return ComboSkill.Skill.Data.GetEffectParam(index, 1);
        }

        public bool IsSame(TeamInfo other)
        {
			if (__Hotfix0_IsSame != null) {
				return __Hotfix0_IsSame(this, other);
			}

            // Compares hero IDs slot by slot, so [A, null] and [null, A] differ. Limit, arrange
            // flag and combo skill are ignored.
            if (Heros.Count != other.Heros.Count)
                return false;

            for (int i = 0; i < Heros.Count; ++i)
            {
                int? id = (Heros[i] != null) ? Heros[i].Data.ID : (int?)null;
                int? otherID = (other.Heros[i] != null) ? other.Heros[i].Data.ID : (int?)null;
                if (id != otherID)
                    return false;
            }
            return true;
        }

        public void ApplyTo(TeamInfo other)
        {
			if (__Hotfix0_ApplyTo != null) {
				__Hotfix0_ApplyTo(this, other);
				return;
			}

            // Refills other's existing list instead of replacing it, and writes the fields
            // directly. This skips the Ensure steps and FindComboSkill and leaves other's Artifact
            // and BuffInfos alone.
            other.Heros.Clear();
            other.Heros.AddRange(Heros);
            other.ComboSkill = ComboSkill;
            other.herosLimit = herosLimit;
            other.autoArrange = autoArrange;
        }

        #region Json操作

        public XPlugin.Data.Json.JObject ToJson()
        {
			if (__Hotfix0_ToJson != null) {
				return __Hotfix0_ToJson(this);
			}

            var json = new XPlugin.Data.Json.JObject();
            json["AutoArrange"] = AutoArrange;
            json["HerosLimit"] = HerosLimit;
            var herosJson = new XPlugin.Data.Json.JArray();
            foreach (var hero in Heros)
            {
                // Empty slots are written as null and heroes as full objects; LoadHero reads both
                // forms back.
                herosJson.Add(hero != null ? hero.ToJson() : null);
            }
            json["Heros"] = herosJson;
            return json;
		}

        public string ToJsonStr()
        {
			if (__Hotfix0_ToJsonStr != null) {
				return __Hotfix0_ToJsonStr(this);
			}

            return ToJson().ToString();
		}

        public void Reset()
        {
			if (__Hotfix0_Reset != null) {
				__Hotfix0_Reset(this);
				return;
			}

            // Clears heroes and then pads back to the limit, so a fixed-size team keeps its empty
            // slots. Artifact and BuffInfos are not touched.
            Heros.Clear();
            EnsureAmount();
            ComboSkill = null;
		}

        public void LoadHero(XPlugin.Data.Json.JArray json)
        {
			if (__Hotfix0_LoadHero != null) {
				__Hotfix0_LoadHero(this, json);
				return;
			}

            Heros.Clear();
            for (int i = 0; i < json.Count; ++i)
            {
                // Numbers are IDs of the player's own heroes, objects build a new HeroInfo, and
                // nulls are empty slots. Entries of any other kind add nothing, which shifts later
                // heroes forward.
                if (json[i].IsNumber)
                {
                    Heros.Add(Client.Me.GetMyHero(json[i].AsInt()));
                }
                else if (json[i].IsObject)
                {
                    Heros.Add(new HeroInfo(json[i].AsObject()));
                }
                else if (json[i].IsNull)
                {
                    Heros.Add(null);
                }
            }
            // Arrange runs before sizing so trimming removes trailing empty slots before any hero.
            EnsureArrange();
            EnsureAmount();
            FindComboSkill();


        }

        public void LoadHero(List<int?> idList)
        {
			if (__Hotfix1_LoadHero != null) {
				__Hotfix1_LoadHero(this, idList);
				return;
			}

            Heros.Clear();
            foreach (var id in idList)
            {
                Heros.Add(id != null ? Client.Me.GetMyHero(id.Value) : null);
            }
            EnsureArrange();
            EnsureAmount();
            FindComboSkill();
        }

        public void LoadComboSkill(XPlugin.Data.Json.JObject json)
        {
			if (__Hotfix0_LoadComboSkill != null) {
				__Hotfix0_LoadComboSkill(this, json);
				return;
			}

            // Any later roster change calls FindComboSkill, which replaces a combo skill loaded
            // here.
            ComboSkill = new ComboSkillInfo(json["ID"].AsInt(), json["Level"].AsInt(), 0);
        }

        protected void FindComboSkill()
        {
			if (__Hotfix0_FindComboSkill != null) {
				__Hotfix0_FindComboSkill(this);
				return;
			}

            // Recomputed from the whole slot list after each roster change.
            ComboSkill = Client.Me.GetComboSkill(Heros);
        }


        public void LoadArtifact(ArtifactInfo artifact)
        {
			if (__Hotfix0_LoadArtifact != null) {
				__Hotfix0_LoadArtifact(this, artifact);
				return;
			}

            // Only stores the artifact; MakeExtraEffect applies it to the heroes.
            Artifact = artifact;
        }

        protected void MakeArtifactEffect()
        {
			if (__Hotfix0_MakeArtifactEffect != null) {
				__Hotfix0_MakeArtifactEffect(this);
				return;
			}

            // Every filled slot gets the artifact. Then each unlocked, non-null artifact skill is
            // appended to BuffInfos, so calling this twice appends the skills twice.
            foreach (var hero in Heros.Where(hero => hero != null))
            {
                hero.LoadArtifact(Artifact);
            }

            if (Artifact != null)
            {
                for (int i = 0; i < Artifact.Skills.Count; ++i)
                {
                    if (!Artifact.Skills[i].Skill.Data.IsNullSkill && Artifact.IsSkillUnlock(i))
                        BuffInfos.Add(Artifact.Skills[i].Skill);
                }
            }
        }

        protected void RemoveArtifactEffect()
        {
			if (__Hotfix0_RemoveArtifactEffect != null) {
				__Hotfix0_RemoveArtifactEffect(this);
				return;
			}

            // Uses the current Artifact and unlock state, so skills are only taken out if these
            // have not changed since MakeArtifactEffect. List.Remove takes out one copy each.
            foreach (var hero in Heros.Where(hero => hero != null))
            {
                hero.LoadArtifact(null);
            }

            if (Artifact != null)
            {
                for (int i = 0; i < Artifact.Skills.Count; ++i)
                {
                    if (!Artifact.Skills[i].Skill.Data.IsNullSkill && Artifact.IsSkillUnlock(i) &&
                        BuffInfos.Contains(Artifact.Skills[i].Skill))
                        BuffInfos.Remove(Artifact.Skills[i].Skill);
                }
            }
        }

        public void LoadBuff(List<BuffInfo> buffInfos)
        {
			if (__Hotfix0_LoadBuff != null) {
				__Hotfix0_LoadBuff(this, buffInfos);
				return;
			}

            // Keeps the caller's list itself, so artifact skills added by MakeArtifactEffect also
            // appear in that list.
            BuffInfos = buffInfos;
        }

        protected void MakeBuffEffect()
        {
			if (__Hotfix0_MakeBuffEffect != null) {
				__Hotfix0_MakeBuffEffect(this);
				return;
			}

            foreach (var hero in Heros.Where(hero => hero != null))
            {
                // Each filled slot receives the same BuffInfos list.
                hero.LoadBuffs(BuffInfos);
            }
        }

        protected void RemoveBuffEffect()
        {
			if (__Hotfix0_RemoveBuffEffect != null) {
				__Hotfix0_RemoveBuffEffect(this);
				return;
			}

            foreach (var hero in Heros.Where(hero => hero != null))
            {
                hero.LoadBuffs(null);
            }
        }

        public void MakeExtraEffect()
        {
			if (__Hotfix0_MakeExtraEffect != null) {
				__Hotfix0_MakeExtraEffect(this);
				return;
			}

            // The artifact step runs first so its skills are already in BuffInfos when
            // MakeBuffEffect hands the list to the heroes.
            MakeArtifactEffect();
            MakeBuffEffect();
        }

        public void RemoveExtraEffect()
        {
			if (__Hotfix0_RemoveExtraEffect != null) {
				__Hotfix0_RemoveExtraEffect(this);
				return;
			}

            // Artifact skills are removed from BuffInfos first, then every hero's buffs are
            // cleared with null.
            RemoveArtifactEffect();
            RemoveBuffEffect();
        }

        #endregion

        protected void EnsureAmount()
        {
			if (__Hotfix0_EnsureAmount != null) {
				__Hotfix0_EnsureAmount(this);
				return;
			}

            // Trimming removes from the end whatever is there, heroes included. With limit 3, [A]
            // becomes [A, null, null] and [A, B, C, D] becomes [A, B, C].
            if (herosLimit > 0)
            {
                while (Heros.Count < herosLimit)
                    Heros.Add(null);
                while (Heros.Count > herosLimit)
                    Heros.RemoveAt(Heros.Count - 1);
            }
            else
            {
                Heros.RemoveAll((el) => el == null);
            }
        }

        protected void EnsureArrange()
        {
			if (__Hotfix0_EnsureArrange != null) {
				__Hotfix0_EnsureArrange(this);
				return;
			}

            if (autoArrange)
            {
                // RemoveAll returns how many slots were empty, and that many nulls are re-added at
                // the end, so the length is unchanged: [A, null, B] becomes [A, B, null].
                int num = Heros.RemoveAll((el) => el == null);
                for (int i = 0; i < num; ++i)
                {
                    Heros.Add(null);
                }
            }
		}
	}
}
