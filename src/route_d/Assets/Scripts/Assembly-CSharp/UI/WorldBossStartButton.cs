/*
 * Handles the world boss start button. During a team revive cooldown it offers an immediate gem
 * revive; otherwise it checks the stored world boss team and starts the fight.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 世界BOSS开始战斗按钮
    /// </summary>
    public class WorldBossStartButton : MonoBehaviour
    {

        void OnClick()
        {
            GameClient.WorldBossInfo info = UIInfo.ShowWorldBossInfo;

            // A positive revive cooldown takes priority, and no team checks run until it is over.
            if (info.TeamReviveCD > 0)
            {
                if (GameClient.Client.Me.Gem.Amount >= info.GemReviveCost)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "是否花费" + info.GemReviveCost + "钻石立即复活？",
                    () =>
                    {
                        // The notice dialog closes only when the revive call reports back, and
                        // then a success or failure tip replaces it.
                        info.GemRevive((ret) =>
                        {
                            DialogRootController.instance.CloseDialog();
                            if (ret)
                            {
                                DialogRootController.instance.ShowTipDialog("复活成功");
                            }
                            else
                            {
                                DialogRootController.instance.ShowTipDialog("复活失败");
                            }
                        });
                    }, null, 2, "确 定", "取 消");
                }
                else
                {
                    DialogRootController.instance.ShowTipDialog("您的钻石不足！");
                }
            }
            else
            {
                //队伍不为空
                if (GameClient.Client.WorldBoss.Team == null || GameClient.Client.WorldBoss.Team.ActualCount <= 0)
                {
                    DialogRootController.instance.ShowTipDialog("请先设置出战队伍哦！");
                }
                else
                {
                    if (GameClient.Client.WorldBoss.Team.HasWorkingHero)
                    {
                        DialogRootController.instance.ShowTipDialog("队伍中有英雄被雇佣中！");
                    }
                    else
                    {
                        // Starts with no completion callback; the fight-start sound plays as soon
                        // as this call returns.
                        info.StartGame(null);
                        AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight, false, AudioState.Play);
                    }
                }
            }
        }
    }
}
