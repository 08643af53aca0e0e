/*
 * Opens the material list on the enchant panel.
 */
using UnityEngine;

namespace UI
{
    public class EnchantItemListButton : MonoBehaviour
    {
        void OnClick()
        {
            EnchantItemList.instance.ItemListButton();
        }
    }
}
