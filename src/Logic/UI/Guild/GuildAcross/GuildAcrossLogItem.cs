/*
 * Draws one row of the fight log list. The row is either a fight entry or a day header made from a
 * long timestamp. For a fight entry, it shows both sides' icons, win or defeat sprites, guild
 * names and elapsed time. For a header, it maps the timestamp's day of week to a stage name and
 * round name.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class GuildAcrossLogItem : BaseListItem
    {
        
        public GameObject goContent;
        public GameObject goTip;
        public CommonPlayerIcon iconOur;
        public CommonPlayerIcon iconTheir;
        public UISprite sprMyResult;
        public UISprite sprTheirResult;
        public UILabel txtTimeBefore;
        public UILabel txtStage;
        public UILabel txtStageTimes;
        public UILabel txtMyGuild;
        public UILabel txtTheirGuild;
        /// <summary>
        /// Index 0 is the win sprite and index 1 is the defeat sprite.
        /// </summary>
        private string[] strWinIcon;

        /// <summary>
        /// Keeps the last bound object so RefreshData can redraw it. It is cleared on disable.
        /// </summary>
        private object ob;
        public GuildAcrossLogItem()
        {
            strWinIcon = new string[] { "Icon_UI_Win", "Icon_UI_Defeat" };
        }
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            SetItemData(obj);
        }
        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData(ob);
        }
        void OnDisable()
        {
            ob = null;
        }
        private void SetItemData(object obj) 
        {
            ob = obj;
            if (obj is GuildAcrossFightLog)
            {
                goContent.SetActive(true);
                goTip.SetActive(false);

                GuildAcrossFightLog log = (GuildAcrossFightLog)obj;

                // The two sides always get opposite sprites, so one side shows win and the other
                // shows defeat.
                sprMyResult.spriteName = log.Win ? strWinIcon[0] : strWinIcon[1];
                sprTheirResult.spriteName = log.Win ? strWinIcon[1] : strWinIcon[0];
                iconOur.SetData(log.OurSide);
                iconTheir.SetData(log.TheirSide);
                // The elapsed time gets the "前" (ago) suffix.
                txtTimeBefore.text = log.TimeBefore.GetSingleTime() + "前";
                txtMyGuild.text = log.OurSide.Guild.Name;
                // The opponent's guild comes from GuildInfoText, while our side reads Guild.Name
                // directly.
                txtTheirGuild.text = log.TheirSide.GuildInfoText;
            }
            else if (obj is long)
            {
                goContent.SetActive(false);
                goTip.SetActive(true);
                // The day of week from the timestamp is cast straight to the stage enum. If a day
                // matches none of the cases, both labels keep whatever text this row showed
                // before.
                switch ((GuildAcrossFightStage)((long)obj).ToDateTime().GetDayOfWeek())
                {
                    case GuildAcrossFightStage.InitFight1:
                        txtStage.text = "初赛";
                        txtStageTimes.text = "第一场";
                        break;
                    case GuildAcrossFightStage.InitFight2:
                        txtStage.text = "初赛";
                        txtStageTimes.text = "第二场";
                        break;
                    case GuildAcrossFightStage.AgainFight1:
                        txtStage.text = "复赛";
                        txtStageTimes.text = "第一场";
                        break;
                    case GuildAcrossFightStage.AgainFight2:
                        txtStage.text = "复赛";
                        txtStageTimes.text = "第二场";
                        break;
                    case GuildAcrossFightStage.AgainFight3:
                        txtStage.text = "复赛";
                        txtStageTimes.text = "第三场";
                        break;
                    case GuildAcrossFightStage.FinalFight:
                        txtStage.text = "决赛";
                        txtStageTimes.text = "总决赛";
                        break;
                }
            }
        }

    }
}
