/*
 * Drives the adventure screen: it fills the chapter scroll list and the row of level buttons for
 * the chosen campaign type, and swaps the right-hand panels between the regular chapter view and
 * the guild-battle view. Tag buttons call SetAdventureData when a type is chosen. SetAdventureData
 * picks one chapter and passes it to SetSectionData, which fills each level button. Other scripts
 * reach the board through the static instance set in Awake, so Awake must have run before they
 * call it. UIInfo.ShowChapterType, UIInfo.BattleLevel and UIInfo.LatestChapterIndex are shared
 * with those callers and decide which chapter is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameClient;

namespace UI
{
    public class AdventureBoard : MonoBehaviour
    {
        public static AdventureBoard instance;

        public AdvenceListContent scrollContent;//冒险界面 章节列表

        public AdventureTagButton[] tagButtons;//章节分类按钮
        public UILabel sectionName; //默认的章节名，需要再用到SetSectionData里面
        public GameLevelButton[] gameLevel;

        /// <summary>
        /// Index of the chapter shown in the level area; it is set each time SetAdventureData picks
        /// a chapter.
        /// </summary>
        public int NowSection;
        public UIEffectDialog effect;

        public Transform gameLevelsTransform;

        /// <summary>
        /// Element 0 is the regular chapter panel and element 1 is the guild-battle panel; the code
        /// always switches them as a pair.
        /// </summary>
        public GameObject[] rightContenxt;//右侧两个面板
        public UILabel timeTip;
        public UILabel difficulty;//关卡难度
        public StarCountTask starCountTask;

        /// <summary>
        /// Created on first use by ShowTipObjects and then reused.
        /// </summary>
        private GameObject tipObject;//导航箭头

        List<ChapterData> chapterData; //分类常规战役

        private void Awake()
        {
            instance = this;
        }

        private void OnDisable()
        {
            HideTipObjects();

            // An inactive first panel means the guild view was showing. Leaving the screen with
            // the guild type still chosen restores the regular panel and reactivates any inactive
            // tag buttons.
            if (rightContenxt[0].activeSelf == false && UIInfo.ShowChapterType == CampaignType.Team)
            {
                rightContenxt[0].SetActive(true);
                rightContenxt[1].SetActive(false);
                for (int i = 0; i < tagButtons.Length; i++)
                {
                    if (tagButtons[i].gameObject.activeSelf == false)
                    {
                        tagButtons[i].gameObject.SetActive(true);
                    }
                }
            }
        }


        private void Update()
        {
            if (UIInfo.ShowChapterType == CampaignType.Team)
            {
                // Time left until the guild battle opens, recomputed every frame while the guild
                // type is chosen.
                long time = Client.Campaign.CurrentGuildChapter.battleOpenStamp - Client.System.NowTimeStamp;
                // Once the open time has passed, the countdown is held at zero and the
                // notification mark is cleared; this repeats on every later frame.
                if (time < 0)
                {
                    time = 0;
                    Client.Campaign.CurrentGuildChapter.NotifyMark.ChangeNotify(false);    //将状态取消显示
                }
                timeTip.text = CommonUtil.ToSingleTime(time, 4);
            }
        }

        private void OnEnable()
        {
            if (UIInfo.ShowChapterType == CampaignType.Team)
            {
                // The guild battle has a single current chapter, so it is wrapped in a one-element
                // list to share the SetAdventureData path.
                List<ChapterData> data = new List<ChapterData>();
                data.Add(Client.Campaign.CurrentGuildChapter.chapterData);
                SetAdventureData(data, CampaignType.Team);
            }
        }

        /// <summary>
        /// 不同类型标签切换时添加对应的滚动页签数据
        /// </summary>
        /// <param name="_data">类型数据</param>
        /// <param name="type">类型</param>
        public void SetAdventureData(List<ChapterData> _data, CampaignType type)
        {
            // Stays 0 for the guild type, so the guild path always shows _data[0]. _data must hold
            // at least one chapter for the _data[lastIndex] lookups below.
            int lastIndex = 0;
            if (type == CampaignType.Team)
            {               //公会副本的难度显示
                if (rightContenxt[0].activeSelf)
                {
                    rightContenxt[0].SetActive(false);
                    rightContenxt[1].SetActive(true);
                }
                difficulty.text = Client.Campaign.CurrentGuildChapter.battleDiffLevel + "级";
                difficulty.gameObject.SetActive(true);
            }
            else
            {
                if (!rightContenxt[0].activeSelf)
                {
                    rightContenxt[0].SetActive(true);
                    rightContenxt[1].SetActive(false);
                }
                List<object> items = new List<object>();
                // Walks backwards so the list shows the newest unlocked chapter first, and
                // lastIndex takes the highest unlocked index. For example, five chapters with 0 to
                // 2 unlocked give items [2, 1, 0] and lastIndex 2. Locked chapters are left out of
                // the list.
                for (int i = _data.Count - 1; i >= 0; i--)
                {
                    if (_data[i].Unlocked)
                    {
                        items.Add(_data[i]);
                        if (lastIndex == 0)
                        {
                            lastIndex = i;
                        }
                    }
                }
                difficulty.gameObject.SetActive(false);
                scrollContent.setData(items);
            }

            // With no remembered CampaignInfo level, the newest unlocked chapter is shown and its
            // index is stored. Tag buttons null BattleLevel on a switch so that this branch runs.
            if (UIInfo.BattleLevel == null || UIInfo.BattleLevel.GetType() != typeof(CampaignInfo))
            {
                UIInfo.LatestChapterIndex = lastIndex;
                NowSection = lastIndex;
                SetSectionData(_data[lastIndex]);
            }
            else if (UIInfo.LatestChapterIndex != lastIndex)
            {
                // If the newest unlocked index differs from the stored one, the newest chapter is
                // shown instead of the remembered level.
                UIInfo.LatestChapterIndex = lastIndex;
                NowSection = lastIndex;
                SetSectionData(_data[lastIndex]);
            }
            else
            {
                // Otherwise the chapter that holds the remembered CampaignInfo level is shown
                // again, and NowSection takes that chapter's own Index.
                NowSection = ((CampaignInfo)UIInfo.BattleLevel).Data.Chapter.Index;
                SetSectionData(((CampaignInfo)UIInfo.BattleLevel).Data.Chapter);
            }
        }

        /// <summary>
        /// 添加章节页签数据
        /// </summary>
        /// <param name="_data"></param>
        public void SetSectionData(ChapterData _data)
        {
            sectionName.text = _data.Name;
            // Each level button shows the campaign at the same index. With six buttons and four
            // campaigns, buttons 4 and 5 are hidden.
            for (int i = 0, m = gameLevel.Length; i < m; i++)
            {
                if (i < _data.Campaigns.Count)
                {
                    bool isTip = false;
                    gameLevel[i].gameObject.SetActive(true);
                    // A locked level never gets the tip flag. An unlocked level gets it only while
                    // its ClearRank is still 0.
                    if (!_data.Campaigns[i].Unlocked)
                    {
                        gameLevel[i].SetGameLevelData(_data.Campaigns[i], false);
                    }
                    else
                    {
                        if (_data.Campaigns[i].ClearRank == 0)
                        {
                            isTip = true;
                        }
                        gameLevel[i].SetGameLevelData(_data.Campaigns[i], isTip);
                    }
                }
                else
                {
                    gameLevel[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        ///  导航箭头显示
        /// </summary>
        /// <param name="index">物体位置</param>
        public void ShowTipObjects(int index)
        {
            // In TV mode the arrow is neither created nor shown.
            if (JoystickInputController.FocusableManager.TVMode) return;

            if (tipObject == null)
            {
                string dName = "update/ngui/TipClick_Menu";
                tipObject = (GameObject)GameObject.Instantiate(XPlugin.Update.UResources.Load<GameObject>(dName), Vector3.zero, Quaternion.identity);
                // Assigning the parent this way keeps the world scale, so the local scale is reset
                // to one afterwards.
                tipObject.transform.parent = gameLevelsTransform;
                tipObject.transform.localScale = new Vector3(1, 1, 1);
            }
            if (tipObject != null)
            {
                tipObject.SetActive(true);
                // index is one-based, so index 1 places the arrow at gameLevel[0]'s local
                // position.
                tipObject.transform.localPosition = gameLevel[index - 1].transform.localPosition;
            }
        }

        /// <summary>
        /// 导航箭头隐藏
        /// </summary>
        public void HideTipObjects()
        {
            // Does nothing if the arrow has not been created yet.
            if (tipObject != null)
            {
                tipObject.SetActive(false);
            }
        }

        /// <summary>
        /// 公会副本的排行榜
        /// </summary>
        public void ShowGuildBattleRank() //公会副本
        {
            DialogRootController.instance.ShowDialog(DialogType.GuildBattleRank, false);
        }

        /// <summary>
        /// 公会副本的介绍页面
        /// </summary>
        public void ShowGuildBattleIntroduce()//公会副本
        {

        }
    }
}
