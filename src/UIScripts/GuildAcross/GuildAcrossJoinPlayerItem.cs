/*
 * Row in the board's player list outside fight and rest time. It shows a GuildPlayer's nickname
 * and guild duty name in the labels named txtGuildName and txtJoinCount. A null item is logged and
 * returns early; odd item indexes disable the background sprite.
 */
using GameClient;

public class GuildAcrossJoinPlayerItem : UI.BaseListItem
{
    public UILabel txtGuildName;
    public UILabel txtJoinCount;
    public UISprite sprBg;

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        if (obj != null)
        {
            if (obj is GuildPlayer)
            {
                GuildPlayer info = obj as GuildPlayer;
                txtGuildName.text = info.Nickname;
                txtJoinCount.text = UI.GuildCallBackMsg.GetGuildDutyName(info.Duty);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GuildAcross JoinPlayer Item is Null!");
            return;
        }
        SetBg();
    }

    public void SetBg()
    {
        if (this.itemIndex % 2 == 1)
        {
            sprBg.enabled = false;
        }
    }
}
