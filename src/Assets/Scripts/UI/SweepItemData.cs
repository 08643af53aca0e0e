/*
 * Data for showing one sweep's drops: the drop's index and row, the start and end time of its
 * animation, the position it moves to, and the reward items and reward it shows.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;
namespace UI
{
    /// <summary>
    /// 扫荡显示配置数据
    /// </summary>
    public class SweepItemData
    {
        public int index;                                   //掉落物序列
        public int dropLine;                                //掉落层数
        public float startTime;                              //开始时间
        public float endTime;                                //结束时间
        public Vector3 Pos = new Vector3();                  //移动到的坐标
        public List<RewardItemInfo> dicDropItem;           //出现的掉落物
        public GameReward reward;                           //掉落物
    }
}
