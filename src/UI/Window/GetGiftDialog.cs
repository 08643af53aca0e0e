/*
 * Shows the gifts of the friend held in UIInfo.ShowFriendInfo, with an empty marker when there are
 * none. The list fills when the opening effect reports done and refreshes when navigation comes
 * back to the GetGift dialog. A static instance lets gift rows reload it after a get or delete.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
namespace UI
{
    //获取礼物界面
    public class GetGiftDialog : MonoBehaviour
    {
        [SerializeField]
        public static GetGiftDialog instance;
        [SerializeField]
        public AdvenceListContent scrollContent;
        public UIEffectDialog uieffect;
        public GameObject goEmpty;
        FriendInfo info = null;
        bool isIEnum;
        void Awake()
        {
            instance = this;
            // isIEnum is true after Awake and after each disable; that value goes to setData on
            // the next load, then is cleared so later reloads pass false.
            isIEnum = true;
        }
        void OnEnable()
        {
            uieffect.onDone += UpdateGiftLogInfo;
            MainNGUIController.Instance.OnBack += OnBack; 
            if (isIEnum == false) {
                UpdateGiftLogInfo();
            }
        }

        void OnDisable()
        {
            isIEnum = true;
            uieffect.onDone -= UpdateGiftLogInfo;
            MainNGUIController.Instance.OnBack -= OnBack;
            scrollContent.ClearData();
        }
        void OnBack(MainNGUIType _last, MainNGUIType _now)
        {
            if (_now.dialog == DialogType.GetGift)
            {
                scrollContent.RefreshItemData();
            }
        }
        public void UpdateGiftLogInfo()
        {
            info = UIInfo.ShowFriendInfo;
            List<FriendGiftInfo> infoList = info.GetGiftList();
            goEmpty.SetActive(infoList.Count == 0);
            List<object> myData = new List<object>();
            for (int i = 0, imax = infoList.Count; i < imax; i++)
            {
                myData.Add(infoList[i]);
            }
            scrollContent.setData(myData,isIEnum);
            isIEnum = false;
        }
    }
}
