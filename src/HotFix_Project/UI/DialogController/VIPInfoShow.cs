/*
 * Pages through VIP levels, showing each level's description and buffs, and slides between two
 * description labels. On enable it opens at UIInfo.ShowVIPIndex, or at the player's own level when
 * that index is 0. ShowVIPInfo clamps the level and sets the arrows and neighbour numbers. On a
 * level change it moves the spare label one infoWidth beside the current one and springs the table
 * onto it, so the two labels leapfrog. currentLevel of -1 means nothing is laid out yet; OnDisable
 * restores it so the next open snaps without animation.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class VIPInfoShow : MonoBehaviour
    {
        #region VIPInfoShow Members

        public UILabel labNowVIPLv;
        public UILabel labPreVIPLv;
        public UILabel labNextVIPLv;
        public UILabel[] labVIPInfo;
        public UILabel labNowInfo;

        public GameObject goLeftButton;
        public GameObject goRightButton;

        public GameObject goLevelBuff;
        public GameObject goNoBuffTip;

        public UIProgressBar infoBar;
        public SpringPosition tweTable;
        public AdvenceListContent loopBuffs;

        /// <summary>
        /// -1 until the first ShowVIPInfo after enable; afterwards it holds the level shown, and
        /// ShowVIPBuff reads it.
        /// </summary>
        int currentLevel = -1;
        /// <summary>
        /// Horizontal distance, in local units, between the current and spare description labels.
        /// </summary>
        float infoWidth = 900;

        void OnEnable()
        {
            if (UIInfo.ShowVIPIndex == 0)
            {
                // Index 0 means the player's own level; a player at level 0 is shown level 1.
                ShowVIPInfo(Client.Me.VIPLevel.Level == 0 ? 1 : (int)Client.Me.VIPLevel.Level);
            }
            else
            {
                ShowVIPInfo(UIInfo.ShowVIPIndex);
            }
        }

        void OnDisable()
        {
            currentLevel = -1;
        }

        void ShowVIPInfo(int level)
        {
            // The level is clamped to 0..Client.VIP.MaxLevel. The left arrow is hidden at level 1
            // or below, so arrow paging stops at 1.
            level = Mathf.Clamp(level, 0, Client.VIP.MaxLevel);
            //修改显示边界
            if (level <= 1)
            {
                goLeftButton.SetActive(false);
                labPreVIPLv.gameObject.SetActive(false);
                goRightButton.SetActive(true);
                labNextVIPLv.gameObject.SetActive(true);
            }
            else if (level >= Client.Me.VIPLevel.MaxLevel)
            {
                goLeftButton.SetActive(true);
                labPreVIPLv.gameObject.SetActive(true);
                goRightButton.SetActive(false);
                labNextVIPLv.gameObject.SetActive(false);
            }
            else
            {
                goLeftButton.SetActive(true);
                labPreVIPLv.gameObject.SetActive(true);
                goRightButton.SetActive(true);
                labNextVIPLv.gameObject.SetActive(true);
            }

            labNowVIPLv.text = level.ToString();
            // Neighbour numbers are always written; at the ends they are hidden, so "0" or one
            // past the maximum is not shown.
            labPreVIPLv.text = (level - 1).ToString();
            labNextVIPLv.text = (level + 1).ToString();

            // First display: the table snaps to 0, label 0 sits at 0, label 1 sits one width to
            // the right, and label 0 becomes current.
            if (currentLevel == -1)//没有初始化过，直接显示
            {
                tweTable.transform.SetLocalPositionX(0);
                labVIPInfo[0].transform.SetLocalPositionX(0);
                labVIPInfo[1].transform.SetLocalPositionX(infoWidth);

                labNowInfo = labVIPInfo[0];
            }
            else
            {
                // Going up, the first label that is not current moves to the right of the current
                // one and becomes current, and the table springs to minus its x. With width 900,
                // current at 0 gives a spare at 900 and a target of -900; the next step puts the
                // other label at 1800 and the target at -1800.
                if (currentLevel < level)
                {
                    for (int i = 0; i < labVIPInfo.Length; i++)
                    {
                        if (labVIPInfo[i] != labNowInfo)
                        {
                            labVIPInfo[i].transform.SetLocalPositionX(labNowInfo.transform.localPosition.x + infoWidth);
                            labNowInfo = labVIPInfo[i];
                            break;
                        }
                    }

                    tweTable.target.Set(-labNowInfo.transform.localPosition.x, 0, 0);
                    tweTable.enabled = true;
                }
                else if (currentLevel > level)
                {
                    for (int i = 0; i < labVIPInfo.Length; i++)
                    {
                        if (labVIPInfo[i] != labNowInfo)
                        {
                            labVIPInfo[i].transform.SetLocalPositionX(labNowInfo.transform.localPosition.x - infoWidth);
                            labNowInfo = labVIPInfo[i];

                            break;
                        }
                    }

                    tweTable.target.Set(-labNowInfo.transform.localPosition.x, 0, 0);
                    tweTable.enabled = true;
                }
            }

            // VIPList is indexed by level, so it needs an entry for every level from 0 to
            // MaxLevel.
            labNowInfo.text = Client.VIP.VIPList[level].Description;
            infoBar.value = 0;

            // Updated before ShowVIPBuff, which reads the buffs of currentLevel.
            currentLevel = level;

            ShowVIPBuff();
        }

        /// <summary>
        /// The arrows step by one from currentLevel, and ShowVIPInfo clamps the result.
        /// </summary>
        public void ShowPreVIP()
        {
            ShowVIPInfo(currentLevel - 1);
        }

        public void ShowNextVIP()
        {
            ShowVIPInfo(currentLevel + 1);
        }

        public void ShowVIPBuff()
        {
            // When the VIP buff function is locked, the whole buff group is hidden. Otherwise the
            // list is cleared and refilled with the buffs of currentLevel, and the no-buff tip
            // shows when that list is empty.
            if (Client.Buff.GetVipBuffFunc().Unlocked == false)
            {
                goLevelBuff.SetActive(false);
            }
            else
            {
                goLevelBuff.SetActive(true);

                loopBuffs.ClearData();
                var buffInfos = Client.VIP.VIPList[currentLevel].Buffs;

                goNoBuffTip.SetActive(buffInfos.Count <= 0);

                List<object> lstData = new List<object>();
                for (int i = 0, imax = buffInfos.Count; i < imax; ++i)
                {
                    lstData.Add(buffInfos[i]);
                }

                loopBuffs.setData(lstData);
            }
        }

        #endregion VIPInfoShow Members
    }
}
