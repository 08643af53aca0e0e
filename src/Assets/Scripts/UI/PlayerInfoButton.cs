/*
 * Shows the local player's icon data plus a level label. It refreshes when enabled and whenever
 * navigation lands on the main menu with no dialog or the player info dialog open; clicking opens
 * that dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class PlayerInfoButton : CommonPlayerIcon
    {
        void OnEnable()
        {
            UpdateInfo();

            MainNGUIController.Instance.OnBack += OnBack;
        }

        private void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.Main)
            {
                if (now.dialog == DialogType.None || now.dialog == DialogType.PlayerInfo)
                {
                    UpdateInfo();
                }
            }
        }

        public void UpdateInfo()
        {
            SetData(Client.Me);
        }

        public override void SetData(PlayerInfo _info)
        {
            base.SetData(_info);
            // Example: level 12 is shown as Lv.12.
            labLevel.text = "Lv." + info.Level;
        }

        private void OnClick()
        {
            DialogRootController.instance.ShowDialog(DialogType.PlayerInfo);
        }
    }
}
