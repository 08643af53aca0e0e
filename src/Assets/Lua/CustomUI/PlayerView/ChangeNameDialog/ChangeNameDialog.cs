/*
 * Drives the rename dialog: each enable fills the input with the current nickname, or with a
 * random name that passes the word filter when either is empty. ChangeNameButton strips and checks
 * the input, then shows a tip, offers a recharge, asks to confirm a gem cost, or renames directly.
 * The static instance set in Awake lets the separate confirm, cancel and random buttons reach the
 * live dialog.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class ChangeNameDialog : MonoBehaviour
    {
        public static ChangeNameDialog instance;
        public RandomNickName randomNickName;

        public UIWidget topLeft;
        public UIWidget bottomRight;
        public UIWidget inputBK;
        public UILabel labText;
        public UILabel labInit;
        public UIInput uiInput;

        /// <summary>
        /// Makes SetIniName fill the input once per enable; OnEnable sets it back to true.
        /// </summary>
        bool isIniName = true;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            isIniName = true;
            SetIniName();
        }

        void OnDisable()
        {
            // Cleared on disable, so SetRandomName does nothing until SetIniName fetches a new
            // tool.
            randomNickName = null;
        }

        private void SetIniName()
        {
            if (isIniName)
            {
                isIniName = false;
                uiInput.value = (Client.Me.Nickname);
                randomNickName = Client.Words.GetRandomNickNameTool();
                if (uiInput.value == string.Empty || Client.Me.Nickname == string.Empty)
                {
                    SetRandomName();
                }
            }
        }

        public void SetRandomName()
        {
            if (randomNickName != null)
            {
                string str = randomNickName.Next();
                bool hasSensitive = false;
                Client.Words.Filter(str, out hasSensitive);
                //过滤掉含有敏感词的随机名字
                while (hasSensitive)
                {
                    // Draws again until Filter reports no sensitive word.
                    str = randomNickName.Next();
                    Client.Words.Filter(str, out hasSensitive);
                }

                uiInput.value = (str);
            }
        }

        public void ChangeNameButton()
        {
            string nameText = uiInput.value;
            bool hasSensitive = false;

            // Spaces and special characters are removed before the length check, so "a b" counts
            // as 2; the edited text is written back to the input.
            uiInput.value = uiInput.value.Replace(" ", string.Empty);
            uiInput.value = UIInputRegex.IgnoreSpecialCharacters(uiInput.value);
            // The limit is 8 characters after cleanup; a 9-character name stops here with a tip.
            if(uiInput.value.Length > 8)
            {
                DialogRootController.instance.ShowTipDialog("团队名字长度不能超过" + 8 + "个字符哦");
                return;
            }

            nameText = uiInput.value;

            //查是否手写的昵称含有敏感词
            Client.Words.Filter(nameText, out hasSensitive);

            if (hasSensitive)
            {
                DialogRootController.instance.ShowTipDialog("您输入的名字中包含敏感字符，请检查");
                return;
            }
            else
            {
                // CanRename is checked before the empty and unchanged checks, so a player who
                // cannot rename gets the recharge prompt even for an empty name; confirming it
                // closes the dialog and opens the diamond info.
                if (!Client.Me.CanRename)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice,
                                                     "改名需花费" + Client.Me.RenameGemCost + "钻石，您的钻石不足!\n是否充值？",
                                                     () =>
                                                     {
                                                         DialogRootController.instance.CloseDialog();
                                                         UIInfo.ShowDiamondInfo();
                                                     }, null);
                }
                else if (nameText.Equals(string.Empty))
                {
                    DialogRootController.instance.ShowTipDialog("请输入团队名字!");
                }
                else if (nameText.Equals(Client.Me.Nickname))
                {
                    DialogRootController.instance.ShowTipDialog("团队名字未更改!");
                }
                else if (Client.Me.RenameGemCost > 0)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice,
                       "改名需花费" + Client.Me.RenameGemCost + "钻石。\n是否继续？",
                       () =>
                       {
                           DialogRootController.instance.CloseDialog();
                           Client.Me.Rename(nameText, (ret) =>
                               {
                                   // A false result shows nothing and closes no further dialog.
                                   if (ret)
                                   {
                                       DialogRootController.instance.ShowTipDialog("更改昵称成功！");
                                       DialogRootController.instance.CloseDialog();
                                   }
                               });
                       }, null);
                }
                else if (Client.Me.RenameGemCost <= 0)
                {
                    Client.Me.Rename(nameText, (ret) =>
                        {
                            if (ret)
                            {
                                DialogRootController.instance.ShowTipDialog("更改昵称成功！");
                                DialogRootController.instance.CloseDialog();
                                // Only the free rename path also calls
                                // LoginManager.Ins.OnLoginServer(1) after success.
                                LoginManager.Ins.OnLoginServer(1);
                            }
                        });
                }
            }
        }


        public void CancelChangeButton()
        {
            // Cancelling is refused while the player has no nickname, so a first name must be set
            // before the dialog closes.
            if (Client.Me.Nickname == string.Empty)
            {
                DialogRootController.instance.ShowTipDialog("请先设置团队名字！");
                return;
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }



    }
}
