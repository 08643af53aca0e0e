/*
 * Extends the rune stone slot icon with a plus sign and a state-text sprite that both depend on
 * the equip state. A click registers a callback that plays the equip effect on CharacterBoard,
 * then opens the Equipment dialog for this stone.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class EquipmentIcon : EquipmentIconBase
    {
        public UISprite sprPlusSign;
        public UISprite sprStateText;
        public GameObject goEquiptEffect;
        public GameObject goEquiptLight;

        void OnClick()
        {
            // The callback is set before the dialog opens, and it does nothing if CharacterBoard
            // has no instance.
            UIInfo.EquiptmentAction = (infoList) =>
            {
                if(CharacterBoard.instance != null)
                {
                    CharacterBoard.instance.ShowEquipmentEffect(infoList);
                }
            };
            DialogRootController.instance.ShowDialog(DialogType.Equipment, info);
        }

        /// <summary>
        /// Because this uses new rather than override, a call through an EquipmentIconBase
        /// reference runs only the base version.
        /// </summary>
        public new void SetInfo(RuneStoneInfo _info)
        {
            base.SetInfo(_info);
            RuneStoneEquipState type = info.GetEquipState();
            if (type == RuneStoneEquipState.Equiped)
            {
                sprPlusSign.color = Color.clear;
                sprStateText.color = Color.clear;
                return;
            }
            else
            {
                sprStateText.color = Color.white;
                // The sprite name comes from the enum name, so CanEquip becomes "Text_CanEquip".
                sprStateText.spriteName = "Text_" + type;

                if (type == RuneStoneEquipState.CanEquip)
                {
                    sprPlusSign.color = Color.green;
                }
                else if (type == RuneStoneEquipState.CanBeFused)
                {
                    sprPlusSign.color = Color.green;
                }
                else if (type == RuneStoneEquipState.RequireLevel)
                {
                    sprPlusSign.color = UIData.GreyForPlus;
                }
                else if (type == RuneStoneEquipState.NotInType)
                {
                    sprPlusSign.color = Color.clear;
                }
                else if (type == RuneStoneEquipState.CanBeFusedRequireLevel)
                {
                    sprStateText.spriteName = "Text_" + RuneStoneEquipState.CanBeFused;
                    sprPlusSign.color = UIData.GreyForPlus;
                }
            }
        }

        public void ShowEquiptEffect()
        {
            // Plays the equip sound and turns on both effect objects; nothing here turns them off.
            AudioController.Instance.SetAudio(AudioName.Audio_Equipment, false, AudioState.Play);
            goEquiptEffect.SetActive(true);
            goEquiptLight.SetActive(true);
        }
    }
}
