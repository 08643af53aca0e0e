/*
 * Fills a team information dialog from the static UIInfo.ShowTeamInfo each time the dialog is
 * enabled, so the caller must set that value before activating it. SetData copies the player,
 * ranking, hero, guild and combo skill fields from the ArenaEnemy into the serialized labels,
 * sprites and icon slots.
 */
namespace UI
{
    using System.Collections.Generic;

    using UnityEngine;

    using GameClient;
    using XLua;

    /// <summary>
    /// 队伍信息界面，启用时显示UIInfo.ShowTeamInfo中的数据。
    /// </summary>
    [Hotfix]
    public class TeamInfoDialog : MonoBehaviour
    {
        public UILabel labRanking;
        public UILabel labWinTimes;
        public UILabel labBattlePower;
        public UILabel labGuildText;
        public UILabel labID;
        public UILabel labComboNone;
        public UILabel labComboName;

        public UISprite sprCombo;

        public GameObject goCombo;

        public CommonPlayerIcon icon;
        /// <summary>
        /// 头像列表。
        /// </summary>
        public CommonHeroIconBase[] heros;

        /// <summary>
        /// Runs on every activation, so reopening the dialog refreshes it with whatever
        /// ShowTeamInfo holds at that moment.
        /// </summary>
        private void OnEnable()
        {
            SetData(UIInfo.ShowTeamInfo);
        }

        /// <summary>
        /// 通过传进来的_info设置界面中的数据。
        /// </summary>
        /// <param name="_info"></param>
        private void SetData(ArenaEnemy _info)
        {
            // On null the error is logged and the widgets keep their previous contents.
            if (_info == null)
            {
                UnityEngine.Debug.LogError("ArenaEnemy is null.");
                return;
            }
            icon.SetData(_info);
            labID.text = _info.PlayerID.ToString();
            labRanking.text = _info.Ranking.ToString();
            labWinTimes.text = _info.WinCount.ToString();
            labBattlePower.text = _info.Team.TotalBattlePoint.ToString();
            List<HeroInfo> _heros = _info.Team.Heros;
            // Walks the slot array, not the team list. With 5 slots and 3 heroes, slots 3 and 4
            // get null, and heroes beyond the slot count are not shown.
            for (int index = 0; index < heros.Length; index++)
                if (index < _heros.Count)
                    heros[index].SetData(_heros[index]);
                else
                    heros[index].SetData(null);
            if (_info.Guild != null)
            {
                labGuildText.text = _info.Guild.Name;
            }
            else
            {
                labGuildText.text = "未加入公会";
            }
            // Exactly one of the combo panel and the no-combo label is active. A skill shows as
            // its name, " Lv." and its level, for example "Name Lv.3".
            if (_info.Team.ComboSkill == null)
            {
                goCombo.SetActive(false);
                labComboNone.gameObject.SetActive(true);
            }
            else
            {
                goCombo.SetActive(true);
                labComboNone.gameObject.SetActive(false);
                sprCombo.atlas = UIData.GetUIAtlas(_info.Team.ComboSkill.Skill.Data.Icon.AtlasName);
                sprCombo.spriteName = _info.Team.ComboSkill.Skill.Data.Icon.SpriteName;
                labComboName.text = _info.Team.ComboSkill.Skill.Data.Name + " Lv." + _info.Team.ComboSkill.Level.Level;
            }
        }
    }
}
