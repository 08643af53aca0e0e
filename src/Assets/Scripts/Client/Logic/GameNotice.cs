/*
 * Login notice page. Show opens the start-game page and queries notices; if the query succeeds
 * with any notice, it opens this page above the start-game page. OnEnable then fills the label
 * from text notices and the picture from picture notices.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 登录后的公告页面
    /// </summary>
    public class GameNotice : MonoBehaviour
    {
        public UILabel labContent;
        public UITexture texPic;

        /// <summary>
        /// 显示开始游戏页面，有公告时在其上显示公告
        /// </summary>
        public static void Show()
        {
            LoadRootController.instance.ShowLoad(LoadType.StartGame, true);
            Client.Notice.QueryNotice(ret =>
            {
                if (ret && Client.Notice.Count > 0)
                {
                    LoadRootController.instance.ShowLoad(LoadType.GameNotice, true);
                }
            });
        }

        void OnEnable()
        {
            List<NoticeInfo> texts = Client.Notice.GetNoticeList(NoticeType.Text);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < texts.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append("\n\n");
                }
                // Each notice is its bold title, a newline and its content, with a blank line
                // between notices.
                sb.Append("[b]" + texts[i].Title + "[/b]\n" + texts[i].Content);
            }
            labContent.text = sb.ToString();

            List<NoticeInfo> pics = Client.Notice.GetNoticeList(NoticeType.Pic);
            texPic.gameObject.SetActive(pics.Count > 0);
            if (pics.Count > 0)
            {
                // The texture object is active before loading ends, and only the first picture is
                // shown.
                Client.Notice.LoadNoticePic(pics, () =>
                {
                    texPic.mainTexture = pics[0].Pic;
                });
            }
        }
    }
}
