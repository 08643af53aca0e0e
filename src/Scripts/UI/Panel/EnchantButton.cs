/*
 * Forwards a click to EnchantItemList's shared instance, which handles the enchant.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 强化面板中的强化按钮
    /// </summary>
    public class EnchantButton : MonoBehaviour
    {
        //点击之后发送消息到服务端请求强化
        void OnClick()
        {
            EnchantItemList.instance.EnchantButton();
        }
    }
}
