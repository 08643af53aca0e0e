/*
 * Holds an opposing player's team and one damage ratio per team slot. InitInfo fills both from
 * server JSON: the heroes, the combo skill, the damage list, and then the artifact and buffs. The
 * damage setters and getters match a hero ID to a slot in Team.Heros and use that slot index in
 * Damage, so the two lists must share slot order. GetTeamDamage reports each slot as an [ID,
 * damage] pair.
 */
using XPlugin.Data.Json;
using System.Collections.Generic;

namespace GameClient
{
    //征服对手
    public class ConquestEnemy : PlayerInfo
    {
        public List<float> Damage;
        public TeamInfo Team;

        public ConquestEnemy()
        {
            // Starts empty; InitInfo appends to this list, so it should be called only once per
            // instance.
            Damage = new List<float>();
        }
        //设置队伍伤害率
        public void SetDamage(float damage)
        {
            // Overwrites every slot with the same ratio; GameWin in ConquestInfo uses this to set
            // 1.0 everywhere.
            for (int i = 0; i < Damage.Count; i++)
                Damage[i] = damage;
        }
        public void SetDamage(int heroID, float dam)
        {
            for (int i = 0; i < Damage.Count; i++)
            {
                // Null slots are skipped, and only the first slot with a matching ID is changed;
                // slots beyond Damage.Count are never checked.
                if (Team.Heros[i] != null && Team.Heros[i].Data.ID == heroID)
                {
                    Damage[i] = dam;
                    break;
                }
            }
        }
        public float GetDamage(int heroID)
        {
            // An unknown hero ID or a null slot yields 0.
            float dam = 0;
            for (int i = 0; i < Damage.Count; i++)
            {
                if (Team.Heros[i] != null && Team.Heros[i].Data.ID == heroID)
                {
                    dam = Damage[i];
                    break;
                }
            }
            return dam;
        }

        public List<List<float?>> GetTeamDamage()
        {
            List<List<float?>> result = new List<List<float?>>();
            List<float?> heroDamage = new List<float?>();
            List<int?> teamIDList = Team.GetIDList();
            for (int i = 0; i < teamIDList.Count; i++)
            {
                heroDamage = new List<float?>();
                // For IDs [5, null, 7] and Damage [0.2, 0, 0.5] the result is [[5, 0.2], [null,
                // null], [7, 0.5]]; Damage needs at least as many entries as the ID list.
                if (teamIDList[i] == null)
                {
                    heroDamage.Add(null);
                    heroDamage.Add(null);
                }
                else
                {
                    heroDamage.Add(teamIDList[i]);
                    heroDamage.Add(Damage[i]);
                }
                result.Add(heroDamage);
            }
            return result;
        }

        public override void InitInfo(JObject json)
        {
            this.Nickname = json["Nickname"].AsString();
            //英雄数据
            JArray jHero = json["Team"].OptArray();
            if (jHero != null)
            {
                Team = new TeamInfo();
                Team.LoadHero(jHero);
            }
            //大招数据
            JObject combo = json["ComboSkill"].GetObject();
            // The combo skill is loaded only when a Team array created the team.
            if (combo != null && Team != null)
            {
                Team.LoadComboSkill(combo);
            }
            //伤害数据
            JArray jdamList = json["Damage"].OptArray();
            if (jdamList != null)
            {
                for (int i = 0; i < jdamList.Count; i++)
                {
                    // Non-numeric entries keep their slot as 0 so the indices stay aligned with
                    // the hero slots.
                    if (jdamList[i].IsNumber) this.Damage.Add(jdamList[i].AsFloat());
                    else this.Damage.Add(0f);
                }
            }
            else
            {
                // Without a Damage array, three zero slots are used.
                this.Damage = new List<float> { 0f, 0f, 0f };
            }
            // Artifact and buffs are applied only once a team exists.
            if (Team != null)
            {
                Team.LoadArtifact(Artifact);
                Team.LoadBuff(Client.Buff.GetBuffList(json["Buff"].GetArray()));
            }
        }
    }
}
