/*
 * Shows one slot of the PVP room. When the player has team info, the slot shows their icon and
 * name, tints both bars with selectBG for the local player, and reveals fight power only for
 * teammates. Otherwise the slot shows the waiting view and hides the top bar.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class PVPRoomItem : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UISprite sprTopBG;
        public UISprite sprBottomBG;
        public UILabel labName;
        public UILabel labFightPower;

        public GameObject goPlayerInfo;
        public GameObject goWaiting;

        /// <summary>
        /// The colour values are RGBA with full opacity. selectBG marks the local player's slot.
        /// </summary>
        public Color32 topColor     = new Color32(232, 208, 175, 255);
        public Color32 BottomColor  =  new Color32(170, 137, 113, 255);
        public Color32 selectBG = new Color32(175, 212, 232, 255);

        public void SetData(FakeMeleePlayer _player, bool isTeamMate = false)
        {
            // The check is on teamInfo, yet the data shown comes from playerInfo.
            if (_player.teamInfo != null)
            {
                icon.SetData(_player.playerInfo);
                labName.text = _player.playerInfo.Nickname;

                goWaiting.SetActive(false);
                goPlayerInfo.SetActive(true);

                if (_player.isMine)
                {
                    sprTopBG.color = selectBG;
                    sprBottomBG.color = selectBG;
                }
                else
                {
                    sprTopBG.color = topColor;
                    sprBottomBG.color = BottomColor;
                }

                if (isTeamMate == true)
                {
                    Debug.Log("是隊友" + _player.playerInfo.Nickname);
                }

                // Opponents get "？？？" in place of their BattlePoint.
                labFightPower.text = "战斗力：" + (isTeamMate ? _player.BattlePoint.ToString() : "？？？");
            }
            else
            {
                
                goWaiting.SetActive(true);

                goPlayerInfo.SetActive(false);

                // Color.clear is fully transparent, so only the bottom bar stays visible while the
                // slot waits.
                sprTopBG.color = Color.clear;
                sprBottomBG.color = BottomColor;
            }
        }

    }
}
