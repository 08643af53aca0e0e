/*
 * Builds a glory-mode opponent from server JSON. Player fields go through the base loader, then
 * guild, zone, ranking, score and win count are read. The score is mapped to a grade, and a team
 * is built with its combo skill, artifact and buffs.
 */
using System;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    public class GloryEnemy : PlayerInfo
    {
        int ServerID;

        public int Ranking, WinCount, Score;

        public TeamInfo Team;

        public override void InitInfo(JObject json)
        {
            var Player = json;
            // Player fields may be nested under "Player" or sit at the top level. Zone, ranking,
            // score, team and buffs are read from the outer object either way.
            if (json["Player"].GetObject() != null)
                Player = json["Player"].AsObject();

            base.InitInfo(Player);

            var guildID = Player["GuildID"].GetString();
            if (guildID != null)
            {
                Guild = new GuildInfo();
                Guild.ID = guildID;
                Guild.Name = Player["GuildName"].OptString();
            }

            ServerID = json["ZoneID"].OptInt();
            Ranking = json["Ranking"].OptInt();

            Score = json["Score"].OptInt();
            WinCount = json["WinCount"].OptInt();

            GetGrade(Score);


            var teamJson = json["Team"].OptArray();
            if (teamJson != null)
            {
                Team = new TeamInfo();
                Team.HerosLimit = 0;
                Team.AutoArrange = true;
                Team.LoadHero(teamJson);
            }

            //连击技能
            if (Team != null)
            {
                var comboSkill = json["ComboSkill"].GetObject();
                if (comboSkill != null)
                    Team.LoadComboSkill(comboSkill);

                //神器
                Team.LoadArtifact(Artifact);

                //Buff
                Team.LoadBuff(Client.Buff.GetBuffList(json["Buff"].GetArray()));
            }
        }

        public int grade;   //真实的段位
        /// <summary>
        /// The grade is the index of the first GloryList entry scoring above score, or Count once
        /// the last entry's score is reached. With scores 100, 200, 300, a score of 150 gives 1 and
        /// 300 gives 3. The list must be non-empty, because its last entry is read.
        /// </summary>
        public void GetGrade(int score)
        {
            for(int i=0;i<Client.Glory.GloryList.Count;i++)
                if (Client.Glory.GloryList[i].Score > score)
                {
                    grade = i;
                    break;
                }
            if (Client.Glory.GloryList[Client.Glory.GloryList.Count - 1].Score <= score)
                grade = Client.Glory.GloryList.Count;
        }

        public string ServerName
        {
            get
            {
                if (isRobot)
                    return "s1_1区";

                // Takes the PlayerID text before its first underscore and appends the ZoneID. For
                // example, "s3_88" with ServerID 7 gives "s3_7" plus the suffix.
                return PlayerID.Split('_')[0] + "_" + ServerID + "区";
            }
        }
    }
}
