/*
 * Fills one row of the alchemy result list with gem cost, gold reward and crit multiplier. It
 * first raises the matching floating gold and crit tips on the shared GoldDialog.
 */
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class AlchemyItem : MonoBehaviour
    {
        public UILabel labGemCount;
        public UILabel labGoldCount;
        public UILabel labCritCount;

        public void SetInfo(int gem, int gold, int crit)
        {
            // Runs before any label is set, so GoldDialog.instance must already be assigned by
            // that dialog's Awake.
            GoldDialog.instance.ShowGetGoldTip(gold, crit);
            labGemCount.text = gem.ToString();
            labGoldCount.text = gold.ToString();
            if (crit == 0)
                labCritCount.gameObject.SetActive(false);
            else
            {
                labCritCount.gameObject.SetActive(true);
                labCritCount.text = "暴击x" + crit;
                // Colour bands are up to 3 green, 4–5 cyan, 6–7 magenta and 8 or more red; for
                // example, crit 6 gets magenta.
                if (crit <= 3)
                    labCritCount.gradientBottom = Color.green;
                else if (crit <= 5)
                    labCritCount.gradientBottom = Color.cyan;
                else if (crit <= 7)
                    labCritCount.gradientBottom = Color.magenta;
                else
                    labCritCount.gradientBottom = Color.red;
            }
            
        }
    }
}
