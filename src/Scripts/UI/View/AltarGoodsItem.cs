/*
 * Animates one summoned reward card. It moves from a start local position toward a target, fading
 * in and scaling up to full size as it goes. Past the halfway point it plays a sound and shows a
 * light coloured by rating. Near the end it reveals the name and reports index + 1 through the
 * optional callback. SetItemData fills the icon, name and hero star row, and pressing the card
 * shows an item tip at pos until release.
 */
namespace UI
{
    using GameClient;
    using System;
    using UnityEngine;

    public class AltarGoodsItem : MonoBehaviour
    {
        public CommonItemIcon itemIcon;
        public UILabel labName;
        public UIWidget altarWidget;
        public Vector3 targetLocalPos;
        public Vector3 iniLocalPos;
        public Vector3 iniScale;
        /// <summary>
        /// The SmoothDamp velocity, carried from frame to frame; SmoothDamp rewrites it each call.
        /// </summary>
        public Vector3 v3Speed;
        public UISprite sprLight;
        public GameObject goStar;
        public UISprite[] stars;
        public GameObject starBK;
        public Transform pos;

        RewardItemInfo info;
        bool startTween = false;
        bool hasShowLight = false;
        /// <summary>
        /// Delay in seconds before the tween starts; a negative value means no delay is pending.
        /// </summary>
        float startTime;
        int index;
        Action<int> onDone = null;

        public AltarGoodsItem()
        {
            startTime = -1;
            index = -1;
        }
        void OnPress(bool isButtonDown)
        {
            if (isButtonDown)
            {
                UIInfo.ShowTipInfoPos = pos;
                UIInfo.ShowTipItemData = info.Data;

                DialogRootController.instance.ShowDialog(DialogType.ItemInfoTip, false);
            }
            else
            {
                DialogRootController.instance.CloseDialog();
            }
        }
        void Update()
        {

            if (startTime >= 0)
            {
                startTime -= Time.deltaTime;
                if (startTime < 0)
                    startTween = true;
            }

            if (startTween)
            {
                // Smoothing time is 0.1 s with a very high speed cap, stepped by NGUI's
                // RealTime.deltaTime, while the delay countdown above uses Time.deltaTime.
                this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition, targetLocalPos, ref v3Speed, 0.1f, 1000000f, RealTime.deltaTime);
                // Progress comes from the y axis only: 0 at the start, 1 at the target. For
                // example, start y 0, target y -200 and current y -100 give (0 - (-100)) / (0 -
                // (-200)) = 0.5.
                float scale = (iniLocalPos.y - this.transform.localPosition.y) / (iniLocalPos.y - targetLocalPos.y);
                altarWidget.alpha = scale;
                // Scale moves linearly from iniScale at progress 0 to Vector3.one at 1, and alpha
                // follows the same progress.
                altarWidget.transform.localScale = iniScale + (Vector3.one - iniScale) * scale;

                // hasShowLight makes the light and sound fire only once per card.
                if (scale > 0.5 && !hasShowLight)
                {
                    ShowLight();
                    hasShowLight = true;
                }
                // The name label's active state also keeps onDone from running more than once;
                // after it shows, the tween keeps running until progress reaches 1.
                if (scale > 0.99f && labName.gameObject.activeSelf == false)
                {
                    labName.gameObject.SetActive(true);

                    if (onDone != null)
                        onDone(index + 1);
                }
                else if (scale >= 1)
                {
                    startTween = false;
                }
            }

        }

        public void SetData(RewardItemInfo _data, int _index, Vector3 _iniLocalPos, Vector3 _targetLocalPos, Action<int> _onDone = null)
        {
            iniLocalPos = _iniLocalPos;
            targetLocalPos = _targetLocalPos;
            SetItemData(_data);
            index = _index;
            onDone = _onDone;
            startTween = true;

        }


        public void SetItemData(RewardItemInfo _info)
        {
            if (_info == null)
                return;


            info = _info;
            // OnUIGet runs through Invoke 0.01 s later, not inside this call.
            this.Invoke("OnGetItem", 0.01f);


            if (info.Data == null)
            {
                Debug.LogError("*********data.Data为空*******");
            }

            labName.text = info.Data.Name;
            itemIcon.SetItemIconData(info.Data, (int)info.Amount, "[b]");
            if (info.Data.ItemType == ItemType.RewardHero)  // 检查得到的是否是英雄
            {
                // For hero rewards ItemParam holds the hero id, and the stars show that hero's
                // initial rank.
                int heroId = (int)info.Data.ItemParam.Value;
                int rank = Client.Hero[heroId].InitRank;
                StarLayout(rank);
                starBK.SetActive(true);
            }
            else
            {
                StarLayout(0);
                starBK.SetActive(false);
            }

        }
        void OnGetItem()
        {
            info.OnUIGet();
        }
        void ShowLight()
        {
            AudioController.Instance.SetAudio(AudioName.Audio_Get_Item, false, AudioState.Play);
            // Only ratings 3, 4 and 5 turn on the light and star effect; any other rating shows
            // neither.
            switch (info.Data.Rating)
            {
                case 3:
                    sprLight.color = new Color32(0, 255, 255, 0);
                    sprLight.gameObject.SetActive(true);
                    goStar.gameObject.SetActive(true);
                    break;
                case 4:
                    sprLight.color = new Color32(255, 128, 255, 0);
                    sprLight.gameObject.SetActive(true);
                    goStar.gameObject.SetActive(true);
                    break;
                case 5:
                    sprLight.color = new Color32(255, 168, 0, 0);
                    sprLight.gameObject.SetActive(true);
                    goStar.gameObject.SetActive(true);
                    break;
            }

        }
        void StarLayout(int _count)
        {
            // A count above the number of star sprites returns early and leaves the earlier layout
            // in place.
            if (_count > stars.Length)
                return;

            for (int i = 0; i < stars.Length; i++)
            {
                if (i < _count)
                {
                    stars[i].gameObject.SetActive(true);
                    // Stars are centred on x = 0: x = (i - (count - 1) / 2) * width, so three
                    // stars 20 wide sit at -20, 0 and 20.
                    stars[i].transform.localPosition = new Vector3((i - (_count - 1) / 2f) * stars[i].width, stars[i].transform.localPosition.y, stars[i].transform.localPosition.z);
                }
                else
                    stars[i].gameObject.SetActive(false);
            }
        }
    }
}
