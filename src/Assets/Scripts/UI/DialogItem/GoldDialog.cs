/*
 * Runs the alchemy dialog: it shows remaining daily uses, cost and reward, sends single or batch
 * alchemy requests to Client.Alchemy, and lists each returned log as a row in a scroll view.
 * AddAlchemyItem adds rows one at a time, raises pooled floating gold and crit tips through
 * AlchemyItem.SetInfo and ShowGetGoldTip, and flags Update to auto-scroll. The static instance is
 * set in Awake and used by the rows and the continue button. OnEnable seeds the tip pools with the
 * template widgets, and OnDisable destroys rows and clones and resets the layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class GoldDialog : MonoBehaviour
    {
        public UILabel labLimitCount;
        public UILabel labGemCount;
        public UILabel labGoldCount;
        public UISprite sprGoldTop;
        public UISprite sprGoldBottom;
        public GameObject goChangeTip;
        public GameObject goVIPTip;
        public GameObject goShield;
        public GameObject goVIPButton;
        public GameObject goBuyOneButton;
        public UIScrollView scrollAlchemy;
        public UIScrollBar barAlchemy;
        public CritTipItem widCrit;
        public GoldTipItem widGold;

        /// <summary>
        /// Resting local Y of the top sprite; ClearInfo moves it back here.
        /// </summary>
        public float initY = 280f;
        public float maxY = 420f;

        public int minHeight = 490;
        public int maxHeight = 830;
        public UITweener twePos;
        public UITweener tweAlpha;
        public TweenPosition tweBottomPos;
        public UILabel labBonusTip;

        /// <summary>
        /// Pools of floating tips, each holding its template widget plus any clones. A tip whose
        /// label alpha is back at or below zero is free for reuse.
        /// </summary>
        private List<CritTipItem> listCrit = new List<CritTipItem>();
        private List<GoldTipItem> listGold = new List<GoldTipItem>();
        private UnityEngine.Object obTemp;
        private GameObject goTemp;
        private AlchemyItem itemTemp;


        /// <summary>
        /// Rows added since the last clear; sets the vertical offset of the next row.
        /// </summary>
        private int hasCount;
        /// <summary>
        /// Set by AddAlchemyItem so that Update scrolls down toward the newest row.
        /// </summary>
        private bool isMoving;

        public static GoldDialog instance;

        void Awake()
        {
            // AlchemyItem and GoldContinueButton reach this dialog through this static field.
            instance = this;
        }

        void OnEnable()
        {
            // A top-sprite alpha of 0 is raised to 1 with an immediate info refresh, so the labels
            // are filled before the first Update.
            if (sprGoldTop.alpha == 0)
            {
                sprGoldTop.alpha = 1;

                UpdateInfo();
            }
            
            // The scroll starts at the top with a full-size bar, which Update reads as content
            // that still fits.
            barAlchemy.value = 0;
            barAlchemy.barSize = 1;
            // ClearInfo empties both pools on disable, so the templates are added back here on
            // every enable.
            listCrit.Add(widCrit);
            listGold.Add(widGold);
            // The bonus label appears only for a multiplier above 1.
            labBonusTip.gameObject.SetActive(GameClient.Client.Alchemy.Bonus > 1);
            labBonusTip.text = "当前\n" + GameClient.Client.Alchemy.Bonus + "倍"; 
        }

        void Update()
        {
            UpdateInfo();
            // A barSize under 0.9 means the rows overflow the view. While isMoving is set, the bar
            // steps 0.05 per frame, so going from 0 to the bottom takes 20 frames and then stops.
            if (barAlchemy.barSize < 0.9f)
            {
                if (barAlchemy.value != 1 && isMoving)
                {
                    barAlchemy.value += 0.05f;
                    if (barAlchemy.value >= 1)
                    {
                        isMoving = false;
                    }
                }
               
            }

            
        }

        void LateUpdate()
        {
            // Stretches the top sprite down to the bottom sprite: top Y 280, bottom Y 0 and bottom
            // height 100 give 280 - 0 + 50 + 35 = 365. The half height uses integer division.
            sprGoldTop.height = (int)(sprGoldTop.transform.localPosition.y - sprGoldBottom.transform.localPosition.y + sprGoldBottom.height / 2 + 35);
        }
 
        void OnDisable()
        {
            ClearInfo();
           
        }

        void ClearInfo()
        {
            // Destroys every child of the scroll view, which includes each row that AddAlchemyItem
            // parented there.
            foreach (Transform item in scrollAlchemy.transform)
            {
                Destroy(item.gameObject);
            }
            hasCount = 0;
            sprGoldBottom.alpha = 0;
            sprGoldTop.transform.SetLocalPositionY(initY);
            sprGoldTop.height = minHeight;
            twePos.ResetToBeginning();
            tweAlpha.ResetToBeginning();
            tweBottomPos.ResetToBeginning();
            // Clones are destroyed but the template widgets stay, because OnEnable puts them back
            // in the pools.
            foreach (var item in listCrit)
            {
                if (item != widCrit)
                    Destroy(item.gameObject);
            }
            foreach (var item in listGold)
            {
                if (item != widGold)
                    Destroy(item.gameObject);
            }
            listCrit.Clear();
            listGold.Clear();
        }

        void UpdateInfo()
        {
            // Rebuilds the label from scratch on each call, with colour tags around the counts.
            labLimitCount.text = UIData.StrColorBrown + "（今日可用 ";
            // With no uses left, the count shows 0 in dark red, the VIP tip replaces the change
            // tip, and the cost labels keep their last values.
            if (Client.Alchemy.RemainUseTimes <= 0)
            {
                labLimitCount.text += UIData.StrColorDarkRed + "0" + UIData.StrColorEnd +
                    UIData.StrColorDarkGreen + "/" + Client.Alchemy.UseLimit + UIData.StrColorEnd;
                // The activeSelf checks avoid calling SetActive every frame when nothing has
                // changed.
                if (!goVIPTip.activeSelf)
                    goVIPTip.SetActive(true);
                if (goChangeTip.activeSelf)
                    goChangeTip.SetActive(false);
            }
            else
            {
                labLimitCount.text += UIData.StrColorDarkGreen + Client.Alchemy.RemainUseTimes + "/" + Client.Alchemy.UseLimit + UIData.StrColorEnd;
                if (goVIPTip.activeSelf)
                    goVIPTip.SetActive(false);
                if (!goChangeTip.activeSelf)
                    goChangeTip.SetActive(true);

                labGemCount.text = Client.Alchemy.GetGemCost(1).ToString();
                labGoldCount.text = Client.Alchemy.GetGoldReward(1).ToString();
            }
            labLimitCount.text += "）";


            // A use limit of 1 or less shows the buy-one button; any higher limit shows the VIP
            // button.
            if (Client.Alchemy.UseLimit <= 1)
            {
                if (!goBuyOneButton.activeSelf)
                    goBuyOneButton.SetActive(true);
                if (goVIPButton.activeSelf)
                    goVIPButton.SetActive(false);
            }
            else
            {
                if (goBuyOneButton.activeSelf)
                    goBuyOneButton.SetActive(false);
                if (!goVIPButton.activeSelf)
                    goVIPButton.SetActive(true);
            }
        }

        public void UseOne()
        {
            // Only CanUse sends a request; NoGem and NoRemainTimes show tips, and other states do
            // nothing.
            switch (Client.Alchemy.GetUseState(1))
            {
                case AlchemyUseState.CanUse:
                    Client.Alchemy.UseAlchemy(1, (isSuccessed, list) =>
                                                        {
                                                            // A null list counts as failure. On success the
                                                            // dialog tweens play and every log is added at once,
                                                            // unlike the staggered batch path.
                                                            if (isSuccessed && list != null)
                                                            {
                                                                tweAlpha.PlayForward();
                                                                twePos.PlayForward();
                                                                tweBottomPos.PlayForward();
                                                                for (int i = 0; i < list.Count; i++)
                                                                {
                                                                    AddAlchemyItem(list[i]);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                DialogRootController.instance.ShowTipDialog("炼金术使用失败，请重试");
                                                            }
                                                        });
                    break;
                case AlchemyUseState.NoGem:
                    UIInfo.ShowNoGemTip();
                    break;
                case AlchemyUseState.NoRemainTimes:
                    DialogRootController.instance.ShowTipDialog("今日炼金术已无使用次数");
                    break;
                default:
                    break;
            }
        }

        public void AddAlchemyItem(AlchemyLog log)
        {
            // Loads the row prefab and instantiates a fresh copy for each log.
            obTemp = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.AlchemyItem.ToString(), ListItemName.None);
            goTemp = UnityEngine.Object.Instantiate(obTemp) as GameObject;
            itemTemp = goTemp.GetComponent<AlchemyItem>();
            itemTemp.gameObject.transform.parent = scrollAlchemy.gameObject.transform;
            itemTemp.gameObject.transform.localScale = Vector3.one;
            // Rows stack 80 units apart going down, so the third row (hasCount 2) sits at Y -160.
            itemTemp.gameObject.transform.SetLocalPositionY(hasCount * -80);
            // SetInfo also raises the floating gold and crit tips through ShowGetGoldTip.
            itemTemp.SetInfo(log.GemCost, log.GoldReward, log.Critcal);
            hasCount++;
            isMoving = true;
        }

        public void UseContiune()
        {
            // Opens the confirmation dialog, whose button later calls ShowContinue.
            DialogRootController.instance.ShowDialog(DialogType.GoldContinue, false);
        }

        public void ShowContinue()
        {
            // No use-state check is done here, because GoldContinueButton checks the batch count
            // before calling.
            Client.Alchemy.UseAlchemy(Client.Alchemy.BatchUseCount, 
                (isSuccessed, list) =>
                                    {
                                        if (isSuccessed && list != null)
                                        {
                                            // The shield stays on until ShowAlchemyItem has added
                                            // the last row.
                                            goShield.SetActive(true);
                                            tweAlpha.PlayForward();
                                            twePos.PlayForward();
                                            tweBottomPos.PlayForward();
                                            StartCoroutine(ShowAlchemyItem(list));
                                        }
                                        else
                                        {
                                            DialogRootController.instance.ShowTipDialog("炼金术使用失败，请重试");
                                        }
                                    });
        }

        IEnumerator ShowAlchemyItem(List<AlchemyLog> list)
        {
            // Adds one row every 0.3 seconds, so ten logs take about three seconds before the
            // shield is hidden.
            for (int i = 0; i < list.Count; i++)
            {
                AddAlchemyItem(list[i]);
                yield return new WaitForSeconds(0.3f);
            }
            goShield.SetActive(false);
            yield break;
        }

        public void ShowGetGoldTip(int goldCount, int critCount)
        {
            bool isGetGoldTip = false;
            bool isGetCritTip = false;

            // Reuses the first gold tip whose label has faded to alpha 0 or below. If there is
            // none, clones the template under the same parent and adds the clone to the pool.
            foreach (var item in listGold)
            {
                if (item.labGold.alpha <= 0)
                {
                    item.ShowGold(goldCount);
                    isGetGoldTip = true;
                    break;
                }
            }
            if (!isGetGoldTip)
            {
                var obj = UnityEngine.Object.Instantiate(widGold, widGold.transform.parent.position, Quaternion.identity) as GoldTipItem;
                obj.transform.parent = widGold.transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.ShowGold(goldCount);
                listGold.Add(obj);
            }

            
            // Crit tips appear only for a multiplier above 1, although the row label shows any
            // nonzero crit.
            if (critCount > 1)
            {
                foreach (var item in listCrit)
                {
                    if (item.labCrit.alpha <= 0)
                    {
                        item.ShowGold(critCount);
                        isGetCritTip = true;
                        break;
                    }
                }
                if (!isGetCritTip)
                {
                    var obj = UnityEngine.Object.Instantiate(widCrit, widCrit.transform.parent.position, Quaternion.identity) as CritTipItem;
                    obj.transform.parent = widCrit.transform.parent;
                    obj.transform.localScale = Vector3.one;
                    obj.ShowGold(critCount);
                    listCrit.Add(obj);
                }
                
            }
        }
    }
}
