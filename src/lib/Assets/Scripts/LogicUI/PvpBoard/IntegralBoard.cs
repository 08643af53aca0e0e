/*
 * Draws the glory score panel: score, remaining plays, grade icon, distance to the next grade, and
 * a row of daily chests. Each chest slot pairs a Pos anchor, a UITexture in shows, a camera in
 * cam, and a lock object in LockedChested by index. Each camera renders its chest model into its
 * texture. Clicking a chest goes through GetReward, which checks the chest state, plays the open
 * animation, and claims the reward.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /* CS.UI.IntegralBoard */
    public class IntegralBoard : MonoBehaviour
    {
        public UILabel Integral;
        public UILabel LastNum;
        public UISprite Grade;
        public UILabel ScoreTip;
        public static IntegralBoard Ins;
        public List<GameObject> LockedChested;
        public List<Transform> Pos;
        public List<UITexture> shows;
        public List<Camera> cam;
        /// <summary>
        /// Holds the chest models created so far, keyed by slot number starting at 1, so each is
        /// created only once.
        /// </summary>
        public Dictionary<int,GameObject> boxList = new Dictionary<int, GameObject>();
        
        public void Awake()
        {
            Ins = this;
            // Each texture widget gets its own render texture at the widget's size with a 24-bit
            // depth buffer, and cam[i] draws into it. cam needs at least as many entries as shows.
            for (int i = 0; i < shows.Count; i++)
            {
                RenderTexture texture=new RenderTexture(shows[i].width,shows[i].height,24,RenderTextureFormat.Default );
                shows[i].mainTexture = texture;
                cam[i].targetTexture = texture;
            }
        }
        
        public void UpdateInfo()
        {
            Integral.text = "积分：" + GameClient.Client.Glory.Score;
            LastNum.text = "今日剩余次数："+GameClient.Client.Glory.RemainPlayTimes+"/"+GameClient.Client.Glory.PlayLimit;
            GameClient.GloryData data = GameClient.Client.Glory.CurrentGloryData;
            GameClient.SpriteData sprite = data.Icon;
            Grade.atlas = UIData.GetUIAtlas(sprite.AtlasName);
            Grade.spriteName = sprite.SpriteName;
            // A ScoreTip of zero or less is read as already being at the top grade.
            if (GameClient.Client.Glory.ScoreTip > 0)
            {
                ScoreTip.text = "距离下一段位还差" + GameClient.Client.Glory.ScoreTip + "分";
            }
            else
            {
                ScoreTip.text = "当前已是最高段位";
            }
            List<GameClient.GloryChestInfo> infos = GameClient.Client.Glory.GloryChests;

            int num = GameClient.Client.Glory.TodayPlayedTimes;
            // Pos, shows and LockedChested are indexed with the same i, so each needs at least as
            // many entries as GloryChests.
            for (int i = 0; i < infos.Count; i++)
            {

                // A null entry means the slot has no chest, so the lock object is shown in place
                // of the model.
                if (infos[i] != null)
                {
                    // Slot numbers start at 1, so chest 0 is stored under key 1.
                    SetBox(infos[i], Pos[i], i + 1);
                    shows[i].GetComponent<SetBox>().UpdateInfo(infos[i]);
                    LockedChested[i].SetActive(false);
                    shows[i].gameObject.SetActive(true);
                }else{
                    LockedChested[i].SetActive(true);
                    shows[i].gameObject.SetActive(false);
                }
            }
        }

        public void SetBox(GameClient.GloryChestInfo info, Transform pos,int index)
        {      
            // A slot that already has a model keeps it, even if a later chest in that slot names a
            // different prefab.
            if (!boxList.ContainsKey(index))
            {
                boxList[index] = MainNGUIController.Instance.LoadGameObject(pos, info.Data.Prefab);
            }
        }

        /// <summary>
        /// Locked and already-claimed chests only show a tip. An unlocked chest first plays the
        /// box's open animation and then requests the reward.
        /// </summary>
        public void GetReward(GameClient.GloryChestInfo info, SetBox box)
        {
            if (info != null)
            {
                if (info.State == GameClient.GloryChestState.Locked)
                {
                    DialogRootController.instance.ShowTipDialog("当前宝箱未解锁");
                }
                else if (info.State == GameClient.GloryChestState.Rewarded)
                {
                    DialogRootController.instance.ShowTipDialog("当前奖励已领取");
                }
                else if (info.State == GameClient.GloryChestState.UnLocked)
                {
                    box.SetOpen(() => {
                        info.GetReward((ret, list) =>
                        {
                            // OnDone is cleared whatever the result, so the box can be used again.
                            box.OnDone = false;
                            if (ret)
                            {
                                UIInfo.ShowRewardItemInfoList = list;
                                UIInfo.GetItemDialogTitle = "恭喜获得";
                                DialogRootController.instance.ShowDialog(DialogType.GetItem, false);                               
                            }
                            else
                            {
                                // On failure the whole glory board is redrawn, so the chest shows
                                // its current state.
                                GloryBoard.Ins.UpdateInfo();
                            }
                        });
                    });
                }
            }
        }
    }
}
