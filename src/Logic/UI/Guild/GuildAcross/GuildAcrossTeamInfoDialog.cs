/*
 * Shows the current opponent from the client's cross-server fight info whenever the dialog is
 * enabled. It fills the identity labels, battle power, hero slots, guild name and combo skill. Its
 * button starts the fight.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GuildAcrossTeamInfoDialog : MonoBehaviour
    {
        public UILabel labBattlePower;
        public UILabel labServerInfo;
        public UILabel labGuildText;
        public UILabel labID;
        public UILabel labComboNone;
        public UILabel labComboName;
        public UISprite sprCombo;
        public GameObject goCombo;

        public CommonPlayerIcon icon;
        public CommonHeroIcon[] heros;

        void OnEnable()
        {
            SetData(Client.Me.Guild.GuildAcrossFight.GuildAcrossFightInfo.EnemyPlayer);
        }

        private void SetData(GuildAcrossPlayerInfo _info)
        {
            if (_info == null)
            {
                // Missing data leaves every field as it was.
                Debug.LogError("ArenaEnemy is null.");
                return;
            }

            icon.SetData(_info);
            labID.text = _info.PlayerID;
            labServerInfo.text = _info.ServerName;
            labBattlePower.text = _info.Team.TotalBattlePoint.ToString();

            var heroDatas = _info.Team.Heros;

            for (int i = 0; i < heros.Length; i++)
            {
                // Slots beyond the opponent's hero count get null. For example, 3 heroes and 5
                // slots leave slots 3 and 4 empty.
                if (i < heroDatas.Count)
                {
                    heros[i].SetData(heroDatas[i]);
                }
                else
                {
                    heros[i].SetData(null);
                }
            }

            if (_info.Guild != null)
            {
                labGuildText.text = _info.Guild.Name;
            }
            else
            {
                labGuildText.text = "未加入公会";
            }

            // Without a combo skill, the combo group is hidden and the "none" label is shown.
            // Otherwise the reverse.
            if (_info.Team.ComboSkill == null)
            {
                goCombo.SetActive(false);
                labComboNone.gameObject.SetActive(true);
            }
            else
            {
                goCombo.SetActive(true);
                labComboNone.gameObject.SetActive(false);
                // The atlas is set before the sprite name so the sprite is looked up in the
                // skill's atlas.
                sprCombo.atlas = UIData.GetUIAtlas(_info.Team.ComboSkill.Skill.Data.Icon.AtlasName);
                sprCombo.spriteName = _info.Team.ComboSkill.Skill.Data.Icon.SpriteName;
                // The label joins the skill name and level, as in "Name Lv.3".
                labComboName.text = _info.Team.ComboSkill.Skill.Data.Name + " Lv." + _info.Team.ComboSkill.Level.Level;
            }
        }

        public void FightBtn() 
        {
            // The fight is started with a null callback, so this dialog takes no action on the
            // result.
            Client.Me.Guild.GuildAcrossFight.StartGame(null);
        }
    }
}
