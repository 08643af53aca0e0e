/*
 * Fills the hero level-up dialog. Each time the dialog is enabled, it wraps every hero the player
 * owns in a HeroLvUpData and passes the list to the scroll content. It also writes the name of the
 * item currently in UIInfo.ShowItemInfo into the title.
 */
namespace UI
{
    using GameClient;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Row model for one hero. intUsed counts how many of the item were spent on this hero from its
    /// row, and HeroLvUpItem increments it.
    /// </summary>
    public class HeroLvUpData
    {
        public GameClient.HeroInfo info;
        public int intUsed;
    }

    public class HeroLvUpDialog : MonoBehaviour
    {
        public UI.AdvenceListContent scrollContent;
        public UILabel labTitle;
        /// <summary>
        /// Open-ended title prefix; SetHeroListData appends the item name and the closing bracket.
        /// </summary>
        private string strTitle = "（长按英雄头像即可快速使用";

        private void OnDisable()
        {
            WsClient.Ins.AddAllWait();
        }

        private void OnEnable()
        {
            this.SetHeroListData();
        }

        private void SetHeroListData()
        {
            this.labTitle.text = this.strTitle + UIInfo.ShowItemInfo.Data.Name + "）";
            List<GameClient.HeroInfo> myHeros = Client.Me.GetMyHeros();
            List<object> datas = new List<object>();
            // New HeroLvUpData objects are built on every enable, so each hero's intUsed starts at
            // zero whenever the dialog opens.
            int i = 0;
            int num2 = myHeros.Count;
            while (i < num2)
            {
                HeroLvUpData item = new HeroLvUpData();
                item.info = myHeros[i];
                datas.Add(item);
                i++;
            }
            this.scrollContent.setData(datas);
        }
    }
}
