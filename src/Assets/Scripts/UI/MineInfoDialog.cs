/*
 * A mine slot on the board. SetData shows the owner's name, with the server in brackets, and the
 * owner's icon when the mine is occupied, and hides both when it is not. A click stores the mine
 * as Client.Mine.CurrentMine and opens the matching info dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MineInfo : MonoBehaviour
    {
        public CommonPlayerIcon playerIcon;
        public UILabel txtName;
        public MineData mineData;

        GameClient.MineInfo info;

        public void SetData(GameClient.MineInfo info)
        {
            this.info = info;

            if (info.IsOccupied)
            {
               
                txtName.text = info.CurrentOwner.Nickname + "[" + info.CurrentOwner.ServerName + "]";

                playerIcon.SetData(info.CurrentOwner);
                playerIcon.gameObject.SetActive(true);
            }
            else
            {
                txtName.text = string.Empty;
                playerIcon.gameObject.SetActive(false);
            }

            mineData.SetData(info.Data);
        }

        void OnClick()
        {
            Client.Mine.CurrentMine = info;
            if (info.IsOccupied)
            {
                //开始获取对手出战队伍
                info.GetTeam((ret) =>
                {
                    // If fetching the defending team fails, the empty-mine dialog opens instead.
                    DialogRootController.instance.ShowDialog(ret ? DialogType.MineInfo : DialogType.MineEmptyInfo);
                });           
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.MineEmptyInfo);
            }
        }
    }

}
