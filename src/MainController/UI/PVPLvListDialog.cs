/*
 * Fills the scrolling list with every melee field each time the dialog is enabled and clears it on
 * disable, so the list is rebuilt from current data every time the dialog opens.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 角斗场场次列表（按英雄等级分场），MeleePVPButton打开
    /// </summary>
    public class PVPLvListDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;

        private void OnEnable()
        {
            List<object> list = new List<object>();
            foreach (MeleeInfo info in Client.Melee.GetAllFields())
            {
                list.Add(info);
            }
            scrollContent.setData(list);
        }

        private void OnDisable()
        {
            scrollContent.ClearData();
        }
    }
}
