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
        protected int herosLimit;
        protected bool autoArrange;

        private static __Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
        private static __Gen_Hotfix_Delegate9 _c__Hitfix1_ctor;
        private static __Gen_Hotfix_Delegate9 _c__Hitfix2_ctor;
        private static __Gen_Hotfix_Delegate4 __Hitfix0_get_HerosLimit;
        private static __Gen_Hotfix_Delegate5 __Hitfix0_set_HerosLimit;
        private static __Gen_Hotfix_Delegate10 __Hitfix0_get_AutoArrange;
        private static __Gen_Hotfix_Delegate66 __Hitfix0_set_AutoArrange;
        private static __Gen_Hotfix_Delegate333 __Hitfix0_get_Leader;
        private static __Gen_Hotfix_Delegate4 __Hitfix0_get_ActualCount;
        private static __Gen_Hotfix_Delegate4 __Hitfix0_get_TotalCount;
        private static __Gen_Hotfix_Delegate4 __Hitfix0_get_TotalBattlePoint;
        private static __Gen_Hotfix_Delegate10 __Hitfix0_get_HasWorkingHero;
        private static __Gen_Hotfix_Delegate352 __Hitfix0_GetHero;
        private static __Gen_Hotfix_Delegate353 __Hitfix0_SetHero;
        private static __Gen_Hotfix_Delegate354 __Hitfix1_SetHero;
        private static __Gen_Hotfix_Delegate9 __Hitfix0_SetHeros;
        private static __Gen_Hotfix_Delegate237 __Hitfix0_RemoveHero;
        private static __Gen_Hotfix_Delegate355 __Hitfix0_GetIDList;
        private static __Gen_Hotfix_Delegate312 __Hitfix0_GetHeros;
        private static __Gen_Hotfix_Delegate237 __Hitfix0_IsInTeam;
        private static __Gen_Hotfix_Delegate249 __Hitfix0_GetComboSkillEffectParam;
        private static __Gen_Hotfix_Delegate11 __Hitfix0_IsSame;
        private static __Gen_Hotfix_Delegate9 __Hitfix0_ApplyTo;
        private static __Gen_Hotfix_Delegate31 __Hitfix0_ToJson;
        private static __Gen_Hotfix_Delegate8 __Hitfix0_ToJsonStr;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_Reset;
        private static __Gen_Hotfix_Delegate9 __Hitfix0_LoadHero;
        private static __Gen_Hotfix_Delegate9 __Hitfix1_LoadHero;
        private static __Gen_Hotfix_Delegate9 __Hitfix0_LoadComboSkill;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_FindComboSkill;
        private static __Gen_Hotfix_Delegate9 __Hitfix0_LoadArtifact;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_MakeArtifactEffect;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_RemoveArtifactEffect;
        private static __Gen_Hotfix_Delegate9 __Hitfix0_LoadBuff;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_MakeBuffEffect;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_RemoveBuffEffect;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_MakeExtraEffect;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_RemoveExtraEffect;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_EnsureAmount;
        private static __Gen_Hotfix_Delegate0 __Hitfix0_EnsureArrange;

        public TeamInfo()
        {
            Heros = new List<HeroInfo>();
            BuffInfos = new List<BuffInfo>();
            herosLimit = 3;

            Reset();
			if (_c__Hitfix0_ctor != null) {
				_c__Hitfix0_ctor(this);
				return;
			}
		}

        #region Json

        public TeamInfo(XPlugin.Data.Json.JObject json)
        {
            Heros = new List<HeroInfo>();
            BuffInfos = new List<BuffInfo>();
            herosLimit = 3;

            HerosLimit = json["HerosLimit"].AsInt();
            AutoArrange = json["AutoArrange"].AsBool();
            LoadHero(json["Heros"].AsArray());
			if (_c__Hitfix1_ctor != null) {
				_c__Hitfix1_ctor(this, json);
				return;
			}
		}

        public TeamInfo(TeamInfo other)
        {
            Heros = new List<HeroInfo>();
            BuffInfos = new List<BuffInfo>();
            herosLimit = 3;

            Heros.AddRange(other.Heros);
            ComboSkill = other.ComboSkill;
            herosLimit = other.herosLimit;
            autoArrange = other.autoArrange;
			if (_c__Hitfix2_ctor != null) {
				_c__Hitfix2_ctor(this, other);
				return;
			}
		}

        #endregion

        #region 属性

        public int HerosLimit
        {
            get
            {
				if (__Hitfix0_get_HerosLimit != null) {
					return __Hitfix0_get_HerosLimit(this);
				}

                return herosLimit;
			}
            set
            {
				if (__Hitfix0_set_HerosLimit != null) {
					__Hitfix0_set_HerosLimit(this, value);
					return;
				}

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
				if (__Hitfix0_get_AutoArrange != null) {
					return __Hitfix0_get_AutoArrange(this);
				}

                return autoArrange;
			}
            set
            {
				if (__Hitfix0_set_AutoArrange != null) {
					__Hitfix0_set_AutoArrange(this, value);
					return;
				}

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
				if (__Hitfix0_get_Leader != null) {
					return __Hitfix0_get_Leader(this);
				}

                return Heros[0];
			}
        }

        public int ActualCount
        {
            get
            {
				if (__Hitfix0_get_ActualCount != null) {
					return __Hitfix0_get_ActualCount(this);
				}

                int sum = 0;
                Heros.ForEach((el) => { sum += (el != null) ? 1 : 0; });
                return sum;
			}
        }

        public int TotalCount
        {
            get
            {
				if (__Hitfix0_get_TotalCount != null) {
					return __Hitfix0_get_TotalCount(this);
				}

                return Heros.Count;
			}
        }

        public int TotalBattlePoint
        {
            get
            {
				if (__Hitfix0_get_TotalBattlePoint != null) {
					return __Hitfix0_get_TotalBattlePoint(this);
				}

                int sum = 0;
                foreach (var hero in Heros)
                {
                    if (hero == null)
                        continue;

                    sum += (int)hero.BattlePoint;
                }
                return sum;
			}
        }

        public bool HasWorkingHero
        {
            get
            {
				if (__Hitfix0_get_HasWorkingHero != null) {
					return __Hitfix0_get_HasWorkingHero(this);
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
			if (__Hitfix0_GetHero != null) {
				return __Hitfix0_GetHero(this, index);
			}

            if (index < Heros.Count)
                return Heros[index];
            else return null;
		}

        public int SetHero(int heroID, int index = -1)
        {
			if (__Hitfix0_SetHero != null) {
				return __Hitfix0_SetHero(this, heroID, index);
			}

            return SetHero(Client.Me.GetMyHero(heroID), index);
		}

        public int SetHero(HeroInfo heroInfo, int index = -1)
        {
			if (__Hitfix1_SetHero != null) {
				return __Hitfix1_SetHero(this, heroInfo, index);
			}

			if (heroInfo == null)
                return -1;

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
                return index;
            }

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
			if (__Hitfix0_SetHeros != null) {
				__Hitfix0_SetHeros(this, heros);
				return;
			}

            Heros = new List<HeroInfo>(heros);
            EnsureArrange();
            EnsureAmount();
            FindComboSkill();
        }

        public bool RemoveHero(int index)
        {
			if (__Hitfix0_RemoveHero != null) {
				return __Hitfix0_RemoveHero(this, index);
			}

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
			if (__Hitfix0_GetIDList != null) {
				return __Hitfix0_GetIDList(this);
			}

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
			if (__Hitfix0_GetHeros != null) {
				return __Hitfix0_GetHeros(this);
			}

            var heroList = new List<HeroInfo>(Heros);
            heroList.RemoveAll((h) => h == null);
            return heroList;
        }

        #endregion

        public bool IsInTeam(int heroId)
        {
			if (__Hitfix0_IsInTeam != null) {
				return __Hitfix0_IsInTeam(this, heroId);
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
			if (__Hitfix0_GetComboSkillEffectParam != null) {
				return __Hitfix0_GetComboSkillEffectParam(this, index);
			}

            if (ComboSkill == null)
                return null;
            return ComboSkill.Skill.Data.GetEffectParam(index, 1);
        }

        public bool IsSame(TeamInfo other)
        {
			if (__Hitfix0_IsSame != null) {
				return __Hitfix0_IsSame(this, other);
			}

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
			if (__Hitfix0_ApplyTo != null) {
				__Hitfix0_ApplyTo(this, other);
				return;
			}

            other.Heros.Clear();
            other.Heros.AddRange(Heros);
            other.ComboSkill = ComboSkill;
            other.herosLimit = herosLimit;
            other.autoArrange = autoArrange;
        }

        #region Json操作

        public XPlugin.Data.Json.JObject ToJson()
        {
			if (__Hitfix0_ToJson != null) {
				return __Hitfix0_ToJson(this);
			}

            var json = new XPlugin.Data.Json.JObject();
            json["AutoArrange"] = AutoArrange;
            json["HerosLimit"] = HerosLimit;
            var herosJson = new XPlugin.Data.Json.JArray();
            foreach (var hero in Heros)
            {
                herosJson.Add(hero != null ? hero.ToJson() : null);
            }
            json["Heros"] = herosJson;
            return json;
		}

        public string ToJsonStr()
        {
			if (__Hitfix0_ToJsonStr != null) {
				return __Hitfix0_ToJsonStr(this);
			}

            return ToJson().ToString();
		}

        public void Reset()
        {
			if (__Hitfix0_Reset != null) {
				__Hitfix0_Reset(this);
				return;
			}

            Heros.Clear();
            EnsureAmount();
            ComboSkill = null;
		}

        public void LoadHero(XPlugin.Data.Json.JArray json)
        {
			if (__Hitfix0_LoadHero != null) {
				__Hitfix0_LoadHero(this, json);
				return;
			}

            Heros.Clear();
            for (int i = 0; i < json.Count; ++i)
            {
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
            EnsureArrange();
            EnsureAmount();
            FindComboSkill();


        }

        public void LoadHero(List<int?> idList)
        {
			if (__Hitfix1_LoadHero != null) {
				__Hitfix1_LoadHero(this, idList);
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
			if (__Hitfix0_LoadComboSkill != null) {
				__Hitfix0_LoadComboSkill(this, json);
				return;
			}

            ComboSkill = new ComboSkillInfo(json["ID"].AsInt(), json["Level"].AsInt(), 0);
        }

        protected void FindComboSkill()
        {
			if (__Hitfix0_FindComboSkill != null) {
				__Hitfix0_FindComboSkill(this);
				return;
			}

            ComboSkill = Client.Me.GetComboSkill(Heros);
        }


        public void LoadArtifact(ArtifactInfo artifact)
        {
			if (__Hitfix0_LoadArtifact != null) {
				__Hitfix0_LoadArtifact(this, artifact);
				return;
			}

            Artifact = artifact;
        }

        protected void MakeArtifactEffect()
        {
			if (__Hitfix0_MakeArtifactEffect != null) {
				__Hitfix0_MakeArtifactEffect(this);
				return;
			}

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
			if (__Hitfix0_RemoveArtifactEffect != null) {
				__Hitfix0_RemoveArtifactEffect(this);
				return;
			}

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
			if (__Hitfix0_LoadBuff != null) {
				__Hitfix0_LoadBuff(this, buffInfos);
				return;
			}

            BuffInfos = buffInfos;
        }

        protected void MakeBuffEffect()
        {
			if (__Hitfix0_MakeBuffEffect != null) {
				__Hitfix0_MakeBuffEffect(this);
				return;
			}

            foreach (var hero in Heros.Where(hero => hero != null))
            {
                hero.LoadBuffs(BuffInfos);
            }
        }

        protected void RemoveBuffEffect()
        {
			if (__Hitfix0_RemoveBuffEffect != null) {
				__Hitfix0_RemoveBuffEffect(this);
				return;
			}

            foreach (var hero in Heros.Where(hero => hero != null))
            {
                hero.LoadBuffs(null);
            }
        }

        public void MakeExtraEffect()
        {
			if (__Hitfix0_MakeExtraEffect != null) {
				__Hitfix0_MakeExtraEffect(this);
				return;
			}

            MakeArtifactEffect();
            MakeBuffEffect();
        }

        public void RemoveExtraEffect()
        {
			if (__Hitfix0_RemoveExtraEffect != null) {
				__Hitfix0_RemoveExtraEffect(this);
				return;
			}

            RemoveArtifactEffect();
            RemoveBuffEffect();
        }

        #endregion

        protected void EnsureAmount()
        {
			if (__Hitfix0_EnsureAmount != null) {
				__Hitfix0_EnsureAmount(this);
				return;
			}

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
			if (__Hitfix0_EnsureArrange != null) {
				__Hitfix0_EnsureArrange(this);
				return;
			}

            if (autoArrange)
            {
                int num = Heros.RemoveAll((el) => el == null);
                for (int i = 0; i < num; ++i)
                {
                    Heros.Add(null);
                }
            }
		}
	}
}
