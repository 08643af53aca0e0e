/*
 * Shows the summoned-hero popup. It reads the current hero and item from UIInfo, fills in the
 * name, career icon, stars and reward text, and hands a spawned hero model to the altar show. When
 * the altar reveal finishes, the tip panel fades in, and two seconds later the hero's idle
 * animation plays with its audio. Dragging rotates the model and clicking replays the audio. The
 * OK button drops the front entry of UIInfo.ShowOnUIGetData and then either shows the next hero or
 * leaves the menu; disabling the board runs the same reset.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
    /// <summary>
    /// 召唤祭坛英雄出现弹出框
    /// </summary>
    public class GetHeroBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy so the OK button script can reach the active
        /// board.
        /// </summary>
        public static GetHeroBoard instance;

        public UILabel labHeroName;
        public UILabel labTip;
        public UISprite sprBK;
        public UISprite sprCareerIcon;

        public TweenAlpha tweBK;
        public TweenAlpha tweShow;
        public UISprite[] stars;

        public BK_AltarShow AltarShow;


        /// <summary>
        /// Model angles and mouse x captured at mouse-down; the drag offset in Update is measured
        /// from these.
        /// </summary>
        Vector3 iniRotation;
        float iniRotateX = 0;
        float iRotateY = 0;
        float currentSpeed;

        bool isPress = false;
        /// <summary>
        /// True only after the delayed idle audio has played; OnClick needs it before replaying.
        /// </summary>
        bool isShow = false;

        CharacterUIShow heroShow;

        void Awake()
        {
            instance = this;
        }
		   void OnEnable()
        {
            //隐藏广播的tips
            BroadcastTip.ins.gameObject.SetActive(false);

            PlayGetHero();
        }
        void OnDisable()
        {
            // Turning the board off runs the same cleanup as OK, including dropping the front
            // queue entry.
            ResetData();
        }

        void OnDestroy()
        {
            instance = null;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                iniRotation = heroShow.transform.localEulerAngles;
                iniRotateX = Input.mousePosition.x;

            }

            if (isPress)
            {
                // Half a degree per pixel, measured from the press point: dragging 100 px to the
                // left gives +50 degrees on top of the yaw at press time.
                iRotateY = (iniRotateX - Input.mousePosition.x) / 2;
                // SmoothDampAngle eases toward the target over about 0.1 s and handles wrap-around
                // at 360, with currentSpeed carrying the velocity between frames.
                heroShow.transform.SetLocalEulerAngleY(Mathf.SmoothDampAngle(heroShow.transform.localEulerAngles.y, iniRotation.y + iRotateY, ref currentSpeed, 0.1f));
            }
        }

        public void GetHeroButtonOK()
        {
            ResetData();
            // Checked after ResetData has removed the shown entry, so it counts only heroes still
            // waiting.
            if (UIInfo.ShowOnUIGetData.Count > 0)
            {
                PlayGetHero();
            }
            else
            {
                MainNGUIController.Instance.MainBackButton();
            }
        }

        void PlayGetHero()
        {
            // The menu background camera stays off while the altar scene is on screen; ResetData
            // turns it back on.
            MenuBackGroundCamera.instance.GetComponent<Camera>().enabled = false;
            iRotateY = 0;

            this.SetData(UIInfo.ShowOnGetHeroData, UIInfo.ShowOnGetItemInfo);
        }

        void ResetData()
        {
            MenuBackGroundCamera.instance.GetComponent<Camera>().enabled = true;
            AltarShow.CloseAltarShow();

            // The count check makes a reset on an empty queue remove nothing.
            if (UIInfo.ShowOnUIGetData.Count > 0)
                UIInfo.ShowOnUIGetData.RemoveAt(0);

            tweShow.enabled = false;
            tweShow.gameObject.SetActive(false);
        }

        void MakeHero(string _name)
        {
            heroShow = UIInterface.ShowUIHero(_name);

            // If no model is created, the altar reveal, tip and delayed audio are all skipped.
            if (heroShow == null)
            {
                Debug.LogError("*****" + _name + " is null !*****");
                return;
            }

            isShow = false;

            AltarShow.ShowHero(heroShow.gameObject, ()=>
            {
                // Invoke finds the method by its name string, so renaming PlayHeroAudio stops the
                // delayed audio without a compile error.
                Invoke("PlayHeroAudio", 2);
                ShowTip();
            });
        }

        void PlayHeroAudio()
        {
            if (heroShow != null)
            {
                isShow = true;
                heroShow.PlayIdleAnimWithAudio();
            }
        }

        void SetData(GameClient.HeroData _hero, GameClient.ItemInfo _item)
        {
            sprBK.alpha = 0;
            labHeroName.text = _hero.Name;
            sprCareerIcon.spriteName = UIData.HeroCareerIconName + _hero.Career.ID;

            // A null item means no conversion; the tip then appears only if the owned-hero data
            // reports a soul-stone reward above zero.
            if (_item == null)
            {
                //如果拥有这个英雄则显示获得多少灵魂石
                if (_hero.MyInfo != null && _hero.MyInfo.Data.SoulStoneReward > 0)
                {
                    labTip.alpha = 1f;
                    labTip.text = "恭喜召唤出英雄“" + _hero.Name + "”，并获得灵魂石" + _hero.MyInfo.Data.SoulStoneReward + "个" + "\n灵魂石可用于天赋升级";
                }
                else
                {
                    labTip.alpha = 0;
                }
            }
            else
            {
                // An item means the hero was turned into soul stones; the text uses the hero's
                // initial rank and the item amount.
                labTip.alpha = 1f;
                labTip.text ="已拥有此英雄，"+ _hero.InitRank.ToString() + "星英雄转化为灵魂石" + _item.Amount.ToString() + "个" + "\n灵魂石可用于天赋升级";
            }

            MakeHero(_hero.Prefab);

            tweBK.ResetToBeginning();
            tweBK.PlayForward();
            StarLayout(_hero.InitRank);
        }


        void ShowTip()
        {
            tweShow.enabled = true;
            tweShow.PlayForward();
            tweShow.gameObject.SetActive(true);

        }

        void OnPress(bool isPressed)
        {
            isPress = isPressed;
        }

        void OnClick()
        {
            // Replays only while the tip is showing and after the first delayed playback.
            if (tweShow.gameObject.activeSelf && isShow)
            {
                PlayHeroAudio();
            }
        }

        /// <summary>
        /// 英雄战星级展示
        /// </summary>
        void StarLayout(int _count)
        {
            // A rank above the number of star sprites leaves the stars as they were.
            if (_count> stars.Length) return;

            for (int i = 0; i < stars.Length; i++)
            {
                if (i < _count)
                {
                    stars[i].gameObject.SetActive(true);
                    // Centers the visible stars on x = 0: with 3 stars 30 wide, i = 0, 1 and 2
                    // give x = -30, 0 and 30.
                    stars[i].transform.localPosition = new Vector3((i - (_count - 1f) / 2) * stars[i].width, stars[i].transform.localPosition.y, stars[i].transform.localPosition.z);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }

            }
        }

    }
}
