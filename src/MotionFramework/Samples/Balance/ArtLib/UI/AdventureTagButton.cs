/*
 * Makes the chapter-type tabs behave as a radio group. Each tab registers itself in a static list,
 * and selecting one through IsSelected deselects all the others and records its type in
 * UIInfo.ShowChapterType. When a tab is enabled, it restores its selection from that shared type;
 * if it is selected, it asks AdventureBoard to show its reward boxes and its chapters. A click
 * first checks that the campaign type is unlocked. For the guild type, the tab waits for an
 * asynchronous progress callback before switching. AdventureBoard.instance must already be set
 * when a tab is enabled or clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class AdventureTagButton : MonoBehaviour
    {
        public CampaignType type;//每个按钮对应的战斗类别
        public GameObject[] goActive;
        public GameObject[] goDisactive;
        private bool isSelected = false;//默认未选中

        /// <summary>
        /// Shared by all tabs. Entries are added in Awake and removed in OnDestroy, so inactive
        /// tabs stay in the list.
        /// </summary>
        public static List<AdventureTagButton> tagButtonList = new List<AdventureTagButton>();//存储所有按钮的脚本

        private void Awake()
        {
            tagButtonList.Add(this); 
        }

        private void OnDestroy()
        {
            tagButtonList.Remove(this);
        }

        /// <summary>
        ///  按钮选中状态
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected;}
            set
            {
                // Skipping unchanged values avoids redundant work. Deselecting the other tabs
                // cannot loop back, because SetGOActive touches other tabs only when it selects.
                if (value == isSelected)
                    return;
                else
                {
                    isSelected = value;
                    SetGOActive(isSelected);
                }
            }
        }

        /// <summary>
        /// 按钮样式设置
        /// </summary>
        /// <param name="_isSelected"></param>
        void SetGOActive(bool _isSelected)
        {
            if(_isSelected)
            {
                // Only selection writes the shared type; deselection leaves it unchanged.
                UIInfo.ShowChapterType = type;
                for (int i = 0; i < tagButtonList.Count; i++)
                {
                    if (tagButtonList[i] != this)
                    {
                        tagButtonList[i].IsSelected = false;
                    }
                }
            }
            if(goActive.Length > 0)
            {
                for (int i = 0; i < goActive.Length; i++)
                {
                    // goActive objects follow the selection and goDisactive objects show the
                    // opposite state. SetActive is called only when the current state differs.
                    if (goActive[i].activeSelf != _isSelected)
                    {
                        goActive[i].SetActive(_isSelected);
                    }
                }
            }
            if(goDisactive.Length > 0)
            {
                for (int i = 0; i < goDisactive.Length; i++)
                {
                    if (goDisactive[i].activeSelf == _isSelected)
                    {
                        goDisactive[i].SetActive(!_isSelected);
                    }
                }
            }
        }

        private void OnEnable()
        {
            // Selection is restored from the shared type whenever the tab becomes active, so the
            // chosen tab is kept when the panel is hidden and shown again.
            if (UIInfo.ShowChapterType == type)
            {
                IsSelected = true;
                if (type == CampaignType.Team)
                    AdventureBoard.instance.starCountTask.ShowGuildBattleBoxReward();
                else
                    AdventureBoard.instance.starCountTask.ShowBoxReward();
                AdventureBoard.instance.SetAdventureData(Client.Campaign.GetAllChapters(type), type);
            }
            else
            {
                IsSelected = false;
            }
        }

        /// <summary>
        /// 战役切换按钮单击方法
        /// </summary>
        private void OnClick()
        {
            // A locked type only shows its unlock description and changes nothing else.
            if(!Client.Campaign.GetFunc(type).Unlocked)
            {
                DialogRootController.instance.ShowTipDialog(Client.Campaign.GetFunc(type).Description);
            }
            else
            {
                // Clicking the tab that is already selected does nothing.
                if (!IsSelected) //当 IsSelected 为flase 的时候
                {
                    if (type == CampaignType.Team)
                    {
                        // The switch happens inside the callback, and only when ret is true and
                        // the guild battle is open. Otherwise the previously selected tab stays
                        // selected.
                        Client.Campaign.GetTeamCampaignProgress((ret) => 
                        {
                            if (ret)
                            {
                                if (Client.Campaign.CurrentGuildChapter.isBattleOpen)
                                {
                                    AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                                    // Clearing BattleLevel makes SetAdventureData open the newest
                                    // unlocked chapter rather than a remembered level.
                                    UIInfo.BattleLevel = null;
                                    UIInfo.ShowChapterType = CampaignType.Team;
                                    AdventureBoard.instance.starCountTask.ShowGuildBattleBoxReward();
                                    IsSelected = true;
                                    UIInfo.BattleLevel = null;
                                    AdventureBoard.instance.SetAdventureData(Client.Campaign.GetAllChapters(type), type);
                                }
                                else
                                {
                                    DialogRootController.instance.ShowTipDialog("公会副本未开启");
                                }
                            }

                        });
                    }
                    else
                    {
                        UIInfo.ShowChapterType = type;
                        AdventureBoard.instance.starCountTask.ShowBoxReward();
                        IsSelected = true;
                        // Cleared for the same reason, so the new type opens at its newest
                        // unlocked chapter.
                        UIInfo.BattleLevel = null;
                        AdventureBoard.instance.SetAdventureData(Client.Campaign.GetAllChapters(type), type);
                    }
                }
            }
        }
    }

}
