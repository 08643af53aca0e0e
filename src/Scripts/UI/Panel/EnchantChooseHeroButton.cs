/*
 * A click opens the hero picker through EnchantBoard's shared instance.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 选择符文界面点击地方选择英雄
    /// </summary>
    public class EnchantChooseHeroButton : MonoBehaviour
    {
        void OnClick()
        {
            EnchantBoard.instance.ChooseHeroButton();
        }
    }
}
