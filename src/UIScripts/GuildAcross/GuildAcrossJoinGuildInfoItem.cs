/*
 * Participant row in the board's guild list, showing the guild name and its JoinCount text; it
 * draws only GuildAcrossLeaderInfo objects. A null item is logged and returns before SetBg, while
 * any other object still reaches it.
 */
using GameClient;

namespace UI
{
    public class GuildAcrossJoinGuildInfoItem : BaseListItem
    {
        public UILabel txtGuildName;
        public UILabel txtJoinCount;
        public UISprite sprBg;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (obj != null)
            {
                if (obj is GuildAcrossLeaderInfo)
                {
                    GuildAcrossLeaderInfo info = obj as GuildAcrossLeaderInfo;
                    txtGuildName.text = info.Name;
                    txtJoinCount.text = info.JoinCount;
                }
            }
            else
            {
                UnityEngine.Debug.LogError("GuildAcross Info Item is Null!");
                return;
            }
            SetBg();
        }

        /// <summary>
        /// Odd item indexes, for example rows 1 and 3, turn the background sprite off, giving
        /// alternating rows.
        /// </summary>
        public void SetBg()
        {
            if (this.itemIndex % 2 == 1)
            {
                sprBg.enabled = false;
            }
        }
    }
}
