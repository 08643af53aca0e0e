/*
 * Plays a treasure box sequence for the dropped rewards in the game's reward info. Enabled with no
 * drops, it turns itself off; otherwise it starts the alpha tween, resets the animators and hides
 * the HUD. Update counts real time, and after 1 second or a click the box plays forward, then
 * PlayOpen runs 0.33s later and MakeItems 0.2s after that. MakeItems spawns one flying item per
 * reward and sets runTime to 2.5. After runTime passes 4, or on a click past 2, and while no help
 * is showing, the items move to a final row and the object turns off. OnDisable then restores the
 * HUD and resets all state.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using System.Linq;

namespace UI
{
    public class GiftBoxShow : MonoBehaviour
    {
        public Animator boxAnimator;
        public Animator giftBoxAnimatior;
        public Transform finalPos;
        public Transform iniItemPos;
        public Transform targetItemPos;
        public TweenAlpha alphaTween;
        public GameObject goLight;
        public GameObject goOpen;
        public UILabel labNoReward;
        public UIScrollView rewardScrollView;

        private float width = 195f;
        private float height = 250f;
        private List<VictoryGoodsItem> itemList = new List<VictoryGoodsItem>();
        private float runTime;
        private bool isShowItem;
        private bool isCloseDialog;

        void OnEnable()
        {
            labNoReward.alpha = 1;
            // Deactivating here fires OnDisable, whose matching empty check returns early, so no
            // reset runs and the HUD is left as it is.
            if (Client.Game.GameInfo.Reward.GetDroppedItemsList().Count == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            
            alphaTween.from = 1;
            alphaTween.to = 0;
            alphaTween.PlayForward();
            alphaTween.enabled = true;

            boxAnimator.Play("fall");
            // Update(0) applies the new state at once instead of on the next frame.
            boxAnimator.Update(0);
            giftBoxAnimatior.Play("idle");
            giftBoxAnimatior.Update(0);
            goLight.SetActive(false);
            if(HUDRoot.instance != null) HUDRoot.instance.gameObject.SetActive(false);
        }
        void OnDisable()
        {
            if (Client.Game.GameInfo.Reward.GetDroppedItemsList().Count == 0)
            {
                return;
            }
            
            alphaTween.from = 0;
            alphaTween.to = 1;
            alphaTween.enabled = true;
            giftBoxAnimatior.Play("idle");
            boxAnimator.Update(0);
            goLight.SetActive(false);
            alphaTween.ResetToBeginning();
            alphaTween.PlayForward();
            
            // Clears the run state so the next enable replays the whole sequence.
            runTime = 0f;
            isShowItem = false;
            isCloseDialog = false;
            itemList.Clear();

            goLight.SetActive(true);
            if (HUDRoot.instance != null) HUDRoot.instance.gameObject.SetActive(true);
        }

        void Update()
        {
            // RealTime.deltaTime is NGUI's unscaled frame time, so the sequence advances even if
            // the time scale is zero.
            runTime += RealTime.deltaTime;

            if (runTime > 1 && !isShowItem)
            {
                boxAnimator.Play("forward");
                boxAnimator.Update(0);
                isShowItem = true;
                Invoke("PlayOpen", 0.33f);
            }
            else if (runTime > 4f && isShowItem && !isCloseDialog && !HelpRootController.instance.IsShowing())
            {
                MoveToFinal();
                isCloseDialog = true;
                gameObject.SetActive(false);
            }
        }

        void OnClick()
        {
            // A click before opening skips the 1-second wait. Between opening and item creation,
            // runTime stays near 1 to 1.5, so a click does nothing. After MakeItems runTime is at
            // least 2.5, so a click closes at once.
            if (runTime > 0 && !isShowItem)
            {
                boxAnimator.Play("forward");
                boxAnimator.Update(0);
                isShowItem = true;
                Invoke("PlayOpen", 0.33f);
            }
            else if (runTime > 2f && isShowItem && !isCloseDialog && !HelpRootController.instance.IsShowing())
            {
                MoveToFinal();
                isCloseDialog = true;
                gameObject.SetActive(false);
            }
        }

        void PlayOpen()
        {
            //special sound effect.
            AudioController.Instance.SetAudio(AudioName.Audio_Open_Chest, false, AudioState.Play);
            //special sound effect.

            giftBoxAnimatior.Play("open");
            boxAnimator.Update(0);
            goOpen.SetActive(true);
            Invoke("MakeItems", 0.2f);
        }

        void MakeItems()
        {
            //special sound effect.
            AudioController.Instance.SetAudio(AudioName.Audio_Get_Item, false, AudioState.Play);
            //special sound effect.

            int index = 0;

            // Jumps the clock so both close checks in Update and OnClick are measured from item
            // creation.
            runTime = 2.5f;

            List<RewardItemInfo> rewardList = Client.Game.GameInfo.Reward.GetDroppedItemsList();

            foreach (var item in rewardList)
            {
                UnityEngine.Object ob = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.VictoryGoodsItem.ToString());
                GameObject go = Instantiate(ob) as GameObject;
                go.name = ob.name;

                go.transform.parent = iniItemPos;
                NGUITools.MarkParentAsChanged(go);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.GetComponent<UIDragScrollView>().scrollView = rewardScrollView;
                VictoryGoodsItem vgi = go.GetComponent<VictoryGoodsItem>();
                // Each item starts at iniItemPos and flies to a layout slot; the count passed is
                // the reward count minus one.
                vgi.SetData(item.Data, (int)item.Amount, index, iniItemPos.transform.localPosition, GetItemTargetPos(rewardList.Count- 1,index));
                index++;

                itemList.Add(vgi);
            }

            // The help event waits 0.15 seconds per reward, so 4 rewards delay it 0.6 seconds.
            Invoke("HelpEvent", 0.15f * rewardList.Count);
            
        }

        void HelpEvent()
        {
            Client.EventMgr.SendEvent(EventEnum.UI_TreasureOpen, Client.Game.Mode, Client.Game.MapData.MapID, Client.Game.GameInfo.ClearRank);
        }

        void MoveToFinal()
        {
            if (itemList.Count > 0)
            {
                for(int i = 0;i < itemList.Count;i++)
                {
                    // Items line up from finalPos, 195 units apart, so item 2 sits at x = 390.
                    itemList[i].GotoFinalPos(finalPos, new Vector3(i * width, 0, 0));
                }
            }
        }

        /// <summary>
        /// _count is the last index. Up to 4 rewards (_count &lt;= 3) form one centered row: 3
        /// rewards give _count 2 and x = -195, 0, 195. With more rewards, indexes below _count/2 go
        /// 250 higher. For 5 rewards, _count is 4 and the half is ceil(2) = 2. Indexes 0 and 1 go
        /// up at x = -97.5 and 97.5. Indexes 2 to 4 stay low at x = -195, 0 and 195.
        /// </summary>
        Vector3 GetItemTargetPos(int _count, int _index)
        {
            if (_count <= 3)
            {
                return new Vector3(_index * width - (_count * width) / 2, targetItemPos.localPosition.y, 0);
            }
            else
            {
                if (_index < _count / 2f)
                {
                    return new Vector3(_index * width - (Mathf.CeilToInt(_count / 2f) - 1) * width / 2, targetItemPos.localPosition.y + height, 0);
                }
                else
                {
                    return new Vector3((_index - Mathf.CeilToInt(_count / 2f)) * width - (_count - Mathf.CeilToInt(_count / 2f)) * width / 2, targetItemPos.localPosition.y, 0);
                }
            }
        }
    }
}
