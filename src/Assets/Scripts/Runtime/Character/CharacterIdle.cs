/*
 * Plays an occasional special idle animation while a character is in its Idle state, then returns
 * it to the default idle. Each time characterState raises doIdleEnd, OnIdleEndManual does one of
 * two things. It either stops a running special idle, clearing animator bool "idle"+index and
 * restarting the cool-down, or, once offsetTime seconds have passed and no UI is shown, draws a
 * random number against each clip's rate range to pick one. StopIdle forces the animator back to
 * idle0 from outside. nowIdleIndex is the shared state: 0 means the default idle, any other value
 * names the animator bool currently set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LTHUtility;

namespace Game
{
    [Serializable]
    public class IdleAniamtionClip
    {
        /// <summary>
        /// Range tested against UnityEngine.Random.value, so only the part of it inside 0 to 1 can
        /// ever be picked; the entry's list position, not the clip, chooses the animator parameter.
        /// </summary>
        public RangeFloat rate;
        public AnimationClip idleClip;
    }

    /// <summary>
    /// 空闲处理，如果long time idle将播放特殊动画
    /// </summary>
    public class CharacterIdle : CharacterCom
    {
        /// <summary>
        /// Index 0 stands for the default idle; entries from index 1 map to animator bools idle1,
        /// idle2 and so on. A list with a single entry turns special idles off.
        /// </summary>
        public List<IdleAniamtionClip> idleAniamtionClips;

        /// <summary>
        /// Seconds that must pass after a special idle ends, or after Awake, before another may
        /// start.
        /// </summary>
        private float offsetTime = 5;

        [NonSerialized]
        public int nowIdleIndex = 0;

        private float lastSpecailIdleTime;

        protected override void Awake()
        {
            base.Awake();
            // Starting the cool-down here means no special idle can start in the first offsetTime
            // seconds.
            lastSpecailIdleTime = Time.time;
            this.characterState.doIdleEnd += OnIdleEndManual;
        }


        public void OnIdleEndManual()
        {
            if (GameManager.IsOnline)
                return;

            if (this.characterState.IsCurrentState(CharacterFSM.State.Idle))
            {
                //不存在游戏管理器,说明在编辑场景
                if (GameManager.ins == null)
                {
                    // Without a GameManager, any running special idle is cleared and none is
                    // started.
                    if (nowIdleIndex != 0)
                    {
                        this.characterState.animator.SetBool("idle" + nowIdleIndex, false);
                    }
                    nowIdleIndex = 0;
                    return;
                }
                //只有只有idle0的情况下不播了
                if (idleAniamtionClips.Count == 1)
                {
                    return;
                }

                //播玩动画后
                if (nowIdleIndex != 0)
                {
                    //停止播放
                    lastSpecailIdleTime = Time.time;
                    // A special idle therefore plays until the next idle end, and the cool-down
                    // restarts from that moment.
                    this.characterState.animator.SetBool("idle" + nowIdleIndex, false);
                    nowIdleIndex = 0;
                }
                else if (nowIdleIndex == 0)
                {
                    if (characterUiShow.isUIShow)
                        return;

                    //距上次特殊待机已超过间隔时间
                    if (Time.time - lastSpecailIdleTime >= offsetTime)
                    {
                        // Example: rates 0–0.7, 0.7–0.9 and 0.9–1 with a draw of 0.8 pick index 1
                        // and set bool idle1. A draw in entry 0's range, or in no range, leaves
                        // the index at 0, so nothing plays and the timer is not reset; the next
                        // idle end draws again.
                        var index = UnityEngine.Random.value;

                        for (int i = 0; i < idleAniamtionClips.Count; i++)
                        {
                            if (idleAniamtionClips[i].rate.InsideRange(index))
                            {
                                nowIdleIndex = i;
                                break;
                            }
                        }

                        if (nowIdleIndex != 0)
                            this.characterState.animator.SetBool("idle" + nowIdleIndex, true);
                    }
                }
            }
        }

        public void StopIdle()
        {
            if (nowIdleIndex != 0)
            {
                this.characterState.animator.SetBool("idle" + nowIdleIndex, false);
                // Play switches straight to the idle0 state instead of leaving the return to the
                // animator's transitions.
                this.characterState.animator.Play("idle0");
            }
            nowIdleIndex = 0;
        }
    }

}
