/*
 * A slot button for one rune stone shows the stone's icon, a row of star toggles for its enchant
 * level and a highlight. When clicked, it hands an equipped stone that passes the quality check to
 * the enchant board and opens the material list. SetItemData must run before OnClick or
 * SetSelected, because both read the info and intensifier it stores. SetSelected compares stone
 * indexes to switch the highlight on or off through widget alpha. ShowEffect creates its effect
 * object from the prefab on the first call and reuses it after that.
 */
using UnityEngine;

namespace UI
{
    public class EnchantEquitpmentButton : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public UIWidget widItem;
        public BoxCollider boxButton;
        public UIToggle[] togStars;
        public GameObject goEnchantLv;

        /// <summary>
        /// Stone shown by this slot; SetItemData sets it and SetSelected compares its Index.
        /// </summary>
        public GameClient.RuneStoneInfo info;

        public GameObject prefab;
        public GameObject goEffect;

        /// <summary>
        /// Taken from info in SetItemData; OnClick reads its initial state to decide whether the
        /// stone may be enhanced.
        /// </summary>
        private GameClient.RuneStoneIntensifier intensifier;

        private void OnClick()
        {
            // A click on a slot without an equipped stone does nothing, and SetItemData also
            // disables the collider in that case.
            if (info.GetEquipState() == GameClient.RuneStoneEquipState.Equiped)
            {
                // A stone that fails the quality check only gets a tip dialog and is not passed to
                // the board.
                if (intensifier.GetInitState() == GameClient.RuneStoneIntensifyState.NoQualification)
                {
                    DialogRootController.instance.ShowTipDialog("只有绿色及以上品质的装备才可以强化。");
                }
                else
                {
                    EnchantBoard.instance.SetEqiupment(info, false);
                    // Runs after the board selection, because ItemListButton reads the list
                    // panel's current intensifier state.
                    EnchantItemList.instance.ItemListButton();
                }
            }
        }

        public void SetItemData(GameClient.RuneStoneInfo _info)
        {
            // Each freshly filled slot starts highlighted until SetSelected runs.
            widItem.alpha = 1;
            info = _info;
            intensifier = info.GetIntensifier();
            if (_info.GetEquipState() == GameClient.RuneStoneEquipState.Equiped)
            {
                itemIcon.SetItemIconData(info.Data);
                SetEnchantRanking(info.Level.Level, info.Level.MaxLevel);
                itemIcon.gameObject.SetActive(true);
                boxButton.enabled = true;
            }
            else
            {
                // A max of 0 hides the whole star row through SetEnchantRanking's early return.
                SetEnchantRanking(0, 0);
                itemIcon.gameObject.SetActive(false);
                boxButton.enabled = false;
            }
        }

        public void SetEnchantRanking(int _ranking, int _maxRanking)
        {
            if (_maxRanking <= 0)
            {
                goEnchantLv.SetActive(false);
                return;
            }
            else
            {
                goEnchantLv.SetActive(true);
            }
            // Example: ranking 2 and max 4 with 5 toggles shows stars 0 to 3, checks 0 and 1, and
            // hides star 4.
            for (int i = 0; i < togStars.Length; i++)
            {
                if (i < _maxRanking)
                {
                    togStars[i].gameObject.SetActive(true);
                    togStars[i].value = i < _ranking;
                }
                else
                {
                    togStars[i].gameObject.SetActive(false);
                }
            }
        }

        public void SetSelected(GameClient.RuneStoneInfo _info)
        {
            // A null selection hides the highlight; matching by Index rather than by reference
            // means a different object for the same stone still highlights.
            if (_info != null && _info.Index == info.Index)
            {
                widItem.alpha = 1;
            }
            else
            {
                widItem.alpha = 0;
            }
        }

        /// <summary>
        /// 显示特效
        /// </summary>
        public void ShowEffect()
        {
            // Instantiated lazily under this button at local origin and unit scale; later calls
            // only reactivate it.
            if (goEffect == null)
            {
                goEffect = UnityEngine.Object.Instantiate(prefab) as GameObject;
                goEffect.transform.SetParent(this.transform);
                goEffect.transform.localScale = Vector3.one;
                goEffect.transform.localPosition = Vector3.zero;
            }
            goEffect.SetActive(true);
        }
    }
}
