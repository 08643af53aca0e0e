/*
 * Shows the rewards just gained by a sign-in, read from the UIInfo values set before the dialog
 * opens. widItems[0] holds the normal reward, widItems[1] the VIP requirement and widItems[2] the
 * doubled reward. OnEnable plays the reward sound and fills these rows. It then stacks the visible
 * rows vertically and resizes the background to fit them.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class SignInGetDialog : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public CommonItemIcon vipItemIcon;
        public UILabel labName;

        public UILabel labVIPItemName;
        public UILabel labVIPTip;
        public UILabel labVIPReard;
        public UIWidget widReward;
        public UIWidget[] widItems;

        public AudioName audio = AudioName.Audio_Get_Reward;

        int iniHeight = 40;

        void OnEnable()
        {
            AudioController.Instance.SetAudio(audio, false, AudioState.Play);

            SetData(UIInfo.ShowSignInData);
        }

        void SetData(SignInData _data)
        {
            if (_data == null)
            {
                Debug.Log("*****SignInData = null*****");
            }
            if (UIInfo.ShowIsSignInNormal != null)
            {
                itemIcon.SetItemIconData(UIInfo.ShowIsSignInNormal.Data);
            }            
            labName.text = UIData.StrColorBrown + _data.Reward.Data.Name + UIData.StrColorDarkRed + " x" + _data.Reward.Amount + UIData.StrColorEnd;
            widItems[0].gameObject.SetActive(UIInfo.ShowIsSignInNormal != null);

            if (_data.VIP > 0)
            {
                widItems[1].gameObject.SetActive(true);
                labVIPTip.text = "VIP" + _data.VIP;
            }
            else
            {
                widItems[1].gameObject.SetActive(false);
            }

            // The doubled-reward row appears only when the day allows doubling and the sign-in
            // callback returned a VIP reward. Otherwise the row is hidden and the label invites
            // the player to claim the double reward.
            if (_data.IsVipDouble && UIInfo.ShowIsSignInVip != null)
            {
                widItems[2].gameObject.SetActive(true);
                labVIPReard.text = "奖励：";
                vipItemIcon.SetItemIconData(UIInfo.ShowIsSignInVip.Data);
                labVIPItemName.text = UIData.StrColorBrown + _data.Reward.Data.Name + UIData.StrColorDarkRed + " x" + _data.Reward.Amount + UIData.StrColorEnd;
            }
            else
            {
                widItems[2].gameObject.SetActive(false);
                labVIPReard.text = "可领取双倍奖励";
            }

            // Example with iniHeight 40 and row heights 60, 50 and 70, where row 1 is hidden: row
            // 0 goes to y -20, row 2 goes to y -80, and the background height ends at 20+60+70+20
            // = 170.
            int addHeight = iniHeight / 2;
            for (int i = 0; i < widItems.Length; i++)
            {
                if (widItems[i].gameObject.activeSelf)
                {
                    widItems[i].transform.SetLocalPositionY(-addHeight);
                    addHeight += widItems[i].height;
                }
            }
            addHeight += iniHeight / 2;
            widReward.height = addHeight;
        }
    }
}
