/*
 * Draws one campaign level button from a CampaignInfo and opens that level's info dialog when it
 * is clicked. SetGameLevelData stores the info and sets the icon, title, background, lock marker,
 * stars and boss marker, then picks red or blue styling from the clear rank. While the adventure
 * board's effect plays, the boss marker is hidden, and afterwards it is restored from the stored
 * info. A click checks the unlock state and the chapter's team level before storing the level in
 * UIInfo.BattleLevel for the dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class GameLevelButton : MonoBehaviour
    {
        public UIWidget widThis;
        public UISprite levelIcon;
        public UISprite levelFrame;
        public UISprite sprBG;
        public UISprite sprBG1;
        public UISprite sprTop;
        public UISprite sprBottom;
        public UILabel labTitle;
        public UISprite[] stars;
        public UISprite[] starBG = new UISprite[3];
        public GameObject selected;
        public GameObject locked;
        public GameObject hasBoss;

        private CampaignInfo info;

        void OnEnable()
        {
            // Ties the boss marker to the board effect's play state through ShowBossEffect.
            AdventureBoard.instance.effect.onPlay += ShowBossEffect;
        }

        #region 方法

        

        private void ShowBossEffect(bool isPlay)
        {
            if (isPlay)
            {
                hasBoss.SetActive(false);
            }
            else
            {
                // After the effect, the marker shows only when info has been set, the level has a
                // boss and the level is unlocked.
                hasBoss.SetActive(info != null && info.Data.HasBoss &&info.Unlocked);
            }
        }
        /// <summary>
        /// 设置每个关卡按钮数据
        /// </summary>
        public void SetGameLevelData(CampaignInfo _info, bool isNewLevel = false)
        {
			info = _info;
            //添加UIAtlas
            levelIcon.atlas = UIData.GetUIAtlas(_info.Data.Icon.AtlasName);
            //添加Texture
            levelIcon.spriteName = _info.Data.Icon.SpriteName;
            //修改关卡名称
            labTitle.text = _info.Data.MapName;
            //判断是否解锁来修改背景
            if (_info.Unlocked)
            {
                sprBG.spriteName = "Frame_BG_Bulge_0";
                locked.SetActive(false);
                StarLayout(_info.ClearRank);
                hasBoss.SetActive(info.Data.HasBoss);
            }
            else
            {
                sprBG.spriteName = "Frame_BG_Bulge_1";
                locked.SetActive(true);
                StarLayout(0);
                hasBoss.SetActive(false);
            }
           
            
            // The highlight and the TV-mode focus change only when the new-level flag differs from
            // the current state, so repeated calls with the same flag don't refocus.
            if (selected.activeSelf != isNewLevel)
            {
                selected.SetActive(isNewLevel);
                if (JoystickInputController.FocusableManager.TVMode)
                {
                    Singleton<JoystickInputController.FocusableManager>.Ins.FocusDelayed(GetComponent<JoystickInputController.FocusableItem>());
                }
            }
            // A clear rank of 3 switches the title bar and star slots to red, and every other rank
            // uses blue. Locked levels use their stored ClearRank here, not the zero used for
            // their stars.
            if (info.ClearRank == 3)
            {
                sprBottom.spriteName = "Frame_BG_Title_Red";
                foreach (var box in starBG)
                {
                    box.spriteName = "Icon_UI_Start_Red";
                }
            }
            else
            {
                sprBottom.spriteName = "Frame_BG_Title_Blue";
                foreach (var box in starBG)
                {
                    box.spriteName = "Icon_UI_Start_Blue";
                }
            }
        }

        #endregion

        #region Event

        public void OnClick()
        {
            if (info.Unlocked)
            {
                // An unlocked level is still refused when the player's level is below the
                // chapter's entry level.
                if (Client.Me.Level < info.Data.Chapter.EnterLevel)
                {
                    DialogRootController.instance.ShowTipDialog(string.Format("{0}需要团队等级达到{1}级开启", info.Data.Chapter.Name, info.Data.Chapter.EnterLevel));
                }
                else
                {
                    // For chapter index 0, the adventure board's tip objects are also hidden
                    // before the dialog opens.
                    if (info.Data.Chapter.Index == 0)
                    {
                        AdventureBoard.instance.HideTipObjects();
                    }
                    // The dialog reads the chosen level from this shared field, so it must be set
                    // before ShowDialog.
                    UIInfo.BattleLevel = info;
                    DialogRootController.instance.ShowDialog(DialogType.GameLevelInfo);
                }

            }
            else
            {
                DialogRootController.instance.ShowTipDialog("此关卡尚未解锁");
            }
        }
        private void StarLayout(int _count)
        {
            // Shows the first _count stars and hides the rest. For example, _count 2 with three
            // stars shows indexes 0 and 1, and a count above the array length shows all of them.
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < _count)
                {
                    stars[i].gameObject.SetActive(true);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }

}
