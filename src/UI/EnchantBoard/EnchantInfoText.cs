/*
 * Shows a rune stone's name, enchant level and coloured description, and hides the whole panel
 * when given null.
 */
using UnityEngine;

namespace UI
{
    public class EnchantInfoText : MonoBehaviour
    {
        public UILabel labItemName;
        public UILabel labEnchantLevel;
        public UILabel labItemInfo;
        public UIProgressBar progress;
        public GameObject goPos;

        public void SetTextData(GameClient.RuneStoneInfo _info)
        {
            if (_info != null)
            {
                labItemName.text = _info.Data.Name;
                labEnchantLevel.text = _info.Level.DisplayNowLevel;
                // The two NGUI colour codes are handed to GetDescription for its coloured parts.
                labItemInfo.text = _info.GetDescription("[af0000]", "[009000]");
                // The bar is reset to empty on every refresh.
                progress.value = 0;
                goPos.SetActive(true);
            }
            else
            {
                goPos.SetActive(false);
            }
        }
    }
}
