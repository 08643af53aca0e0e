/*
 * Shows one mail. On enable it reads UIInfo.ShowMailData and fills the title and body. For an
 * unread mail with attachments, it instantiates an icon per attachment in a four-column grid and
 * labels the button to claim; otherwise it hides the attachment area and the button just closes.
 * Links in the body are replaced by a coloured prompt, and the link itself goes to a separate
 * hyperlink label. Spawned icons are destroyed on both enable and disable, and disabling asks
 * MailListDialog.instance to refresh its list.
 */
namespace UI
{
    using GameClient;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using UnityEngine;

    public class MailDialog : MonoBehaviour
    {
        /// <summary>
        /// Mail being shown, taken from UIInfo.ShowMailData in OnEnable.
        /// </summary>
        private Mail data;
        public static MailDialog instance;
        public UILabel labTitle;
        public UILabel labBody;
        public UILabel labButtonText;
        public Transform posCoin;
        public Transform posItem;
        public UIWidget attachement;
        public UIProgressBar bar;
        /// <summary>
        /// Layout constants: coin row height, item grid cell size and four items per grid row.
        /// </summary>
        private float floCoinHeight = 54f;
        private float floItemWidth = 200f;
        private float floItemHeight = 200f;
        private float itemRowCount = 4f;
        private List<CommonCoinItem> coinList = new List<CommonCoinItem>();
        private List<UI.CommonItemIcon> itemList = new List<UI.CommonItemIcon>();
        public UILabel hyperlink;
        private System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        public Regex _regex;

        public MailDialog()
        {
            
            this._regex = new Regex("((https|http|ftp|rtsp|mms|ms|)?://|www.)[-A-Za-z0-9+&@#/%?=~_|!:,.;]+[-A-Za-z0-9+&@#/%=~_|]", RegexOptions.Singleline);
        }

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Destroys the icons spawned for the previous mail and empties both lists, so each mail
        /// starts with a clean attachment area. The null checks skip objects already destroyed
        /// elsewhere.
        /// </summary>
        private void IniMailList()
        {
            if (this.itemList.Count > 0)
            {
                foreach (UI.CommonItemIcon icon in this.itemList)
                {
                    if (icon != null)
                    {
                        UnityEngine.Object.Destroy(icon.gameObject);
                    }
                }
            }
            if (this.coinList.Count > 0)
            {
                using (List<CommonCoinItem>.Enumerator enumerator2 = this.coinList.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        CommonCoinItem current = enumerator2.Current;
                        if (current != null)
                        {
                            UnityEngine.Object.Destroy(current.gameObject);
                        }
                    }
                }
            }
            this.itemList.Clear();
            this.coinList.Clear();
        }

        private void OnDisable()
        {
            this.IniMailList();
            MailListDialog.instance.UpdateMailInfo();
        }

        private void OnEnable()
        {
            this.IniMailList();
            this.data = UIInfo.ShowMailData;
            this.SetMailData();
            // Resets the scroll bar so each mail opens at its start.
            this.bar.value = 0f;
        }

        public void MailButton()
        {
            // Claiming is offered only for unread mail with attachments, matching the "claim"
            // label set in SetMailData. The dialog closes before the request. On success the list
            // refreshes and the GetItem dialog opens with the returned rewards.
            if ((this.data.Attachment.Count > 0) && !this.data.IsRead)
            {
                DialogRootController.instance.CloseDialog();
                this.data.GetAttachment(delegate (bool ret, List<GameClient.RewardItemInfo> itemsList) {
                    if (ret)
                    {
                        MailListDialog.instance.UpdateMailInfo();
                        UIInfo.ShowRewardItemInfoList = itemsList;
                        UIInfo.GetItemDialogTitle = "成功领取";
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    }
                });
            }
            else
            {
                MailListDialog.instance.UpdateMailInfo();
                DialogRootController.instance.CloseDialog();
            }
        }

        public string GetOutPutText(string text)
        {
            this.strBuilder.Length = 0;
            int startInex = 0;
            if (this._regex.IsMatch(text))
            {
                this.hyperlink.gameObject.SetActive(true);
                foreach (Match match in this._regex.Matches(text))
                {
                    this.strBuilder.Append(text.Substring(startInex, match.Index - startInex));
                    this.strBuilder.Append("[99ff00]");
                    this.strBuilder.Append("点击下面链接");
                    this.hyperlink.text = "[url=" + match.Groups[0].Value + "][u]>>>点击跳转<<< [/u][/url]";
                    this.strBuilder.Append("[-]");
                    // startInex moves past the match so the next copy starts where this link
                    // ended.
                    startInex = match.Index + match.Length;
                }
                this.strBuilder.Append(text.Substring(startInex, text.Length - startInex));
                return this.strBuilder.ToString();
            }
            // Without a link, the hyperlink label is hidden and the text is returned as is.
            this.hyperlink.gameObject.SetActive(false);
            return text;
        }

        private void SetMailData()
        {
            if (this.data == null)
            {
                // A null mail only logs, leaving labels from the previous mail in place.
                Debug.LogError("*****Mail为空*****");
            }
            else
            {
                this.labTitle.text = this.data.Title;
                this.labBody.text = this.GetOutPutText(this.data.Content);
                List<ItemInfo> attachment = this.data.Attachment;
                if ((attachment.Count > 0) && !this.data.IsRead)
                {
                    using (List<ItemInfo>.Enumerator enumerator = attachment.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            ItemInfo current = enumerator.Current;
                            // Loads the item icon prefab, parents it under posItem and resets its
                            // local position and scale before grid placement.
                            UnityEngine.Object obj2 = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.CommonItemIcon.ToString(), ListItemName.None);
                            GameObject obj3 = UnityEngine.Object.Instantiate(obj2) as GameObject;
                            obj3.transform.parent = this.posItem;
                            obj3.transform.localPosition = Vector3.zero;
                            obj3.transform.localScale = Vector3.one;
                            UI.CommonItemIcon component = obj3.GetComponent<UI.CommonItemIcon>();
                            component.SetItemIconData(current.Data, new int?((int) current.Amount), "[b]");
                            this.itemList.Add(component);
                        }
                    }
                    if (this.coinList.Count > 0)
                    {
                        for (int i = 0; i < this.coinList.Count; i++)
                        {
                            // Coins stack downward one row per entry.
                            this.coinList[i].transform.SetLocalPositionY(-i * this.floCoinHeight);
                        }
                    }
                    if (this.itemList.Count > 0)
                    {
                        for (int j = 0; j < this.itemList.Count; j++)
                        {
                            // Column is j mod 4 and row is floor(j/4), e.g. j=5 sits at x=200,
                            // y=-200.
                            this.itemList[j].transform.localPosition = new Vector3((j % this.itemRowCount) * this.floItemWidth, -Mathf.FloorToInt((float) (((float) j) / this.itemRowCount)) * this.floItemHeight, 0f);
                        }
                    }
                    if (!this.attachement.gameObject.activeSelf)
                    {
                        this.attachement.gameObject.SetActive(true);
                    }
                    this.labButtonText.text = "领取";
                }
                else
                {
                    this.attachement.gameObject.SetActive(false);
                    this.labButtonText.text = "关闭";
                }
            }
        }
    }
}
