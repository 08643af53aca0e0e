/*
 * Bottom-bar menu buttons share one static registry so that selecting one deselects all the
 * others. Each frame a button compares its MenuType with the menu MainNGUIController reports and
 * selects or deselects itself. Selection swaps which child objects are shown and sets a target
 * scale that the button eases toward with SmoothDamp. A click checks the feature's unlock state
 * and shows its Description if it is locked. Otherwise it sets the UIInfo fields for that type and
 * opens the menu. On enable, the sprite is tinted gray for locked types.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using UI;

namespace UI
{
    public class BatBottomButton : MonoBehaviour
    {
        /// <summary>
        /// Holds every live instance from Awake until OnDestroy. SetGoActive walks this list to
        /// deselect the other buttons.
        /// </summary>
        static List<BatBottomButton> batBattleButtonList = new List<BatBottomButton>();

        Vector3 iScale = new Vector3(1.2f, 1.2f, 1.2f);
        Vector3 scale = Vector3.one;

        public bool isBattleGroup;
        public MenuType type;

        public UISprite sprButton;
        public GameObject[] goActive;
        public GameObject[] goDisactive;

        public float smoothTime = 0.1f;
        bool iValue = false;

        public bool isSelected
        {
            get
            {
                return iValue;
            }
            set
            {
                // The early return stops the per-frame assignments from rerunning SetGoActive. It
                // also ends the chain when an already deselected button is set false again.
                if (iValue == value) return;
                iValue = value;
                SetGoActive(iValue);
            }
        }

        void Awake()
        {
            batBattleButtonList.Add(this);
        }

        void OnDestroy()
        {
            batBattleButtonList.Remove(this);
        }

        void OnEnable()
        {
            SetButtonActive();
            // Reapplies the stored selection to the child objects and the target scale each time
            // the button is enabled.
            SetGoActive(iValue);
        }

        void Start()
        {
        }

        void LateUpdate()
        {
            CheckScale(type);
        }

        void OnDisable()
        {

        }

        /// <summary>
        /// Selecting sets the target scale to 1.2 and sets every other registered button to false.
        /// That nested setter call only runs the deselect branch, so it never loops back here.
        /// goActive objects follow the selection and goDisactive objects show the opposite. Each
        /// object is touched only when its state differs.
        /// </summary>
        void SetGoActive(bool _isSelected)
        {
            if (_isSelected)
            {
                scale = iScale;
                for (int i = 0; i < batBattleButtonList.Count; i++)
                {
                    if (batBattleButtonList[i] != this)
                    {
                        batBattleButtonList[i].isSelected = false;
                    }
                }
            }
            else
            {
                scale = Vector3.one;
            }

            for (int i = 0; i < goActive.Length; i++)
            {
                if (goActive[i].activeSelf != _isSelected)
                    goActive[i].SetActive(_isSelected);
            }

            for (int i = 0; i < goDisactive.Length; i++)
            {
                if (goDisactive[i].activeSelf == _isSelected)
                    goDisactive[i].SetActive(!_isSelected);
            }
        }

        void CheckScale(MenuType _type)
        {
            if (transform.localScale != scale)
            {
                // scaleSpeed carries the velocity from one frame to the next. With smoothTime 0.1,
                // a change from 1 to 1.2 settles in roughly a tenth of a second.
                transform.localScale = Vector3.SmoothDamp(transform.localScale, scale, ref scaleSpeed, smoothTime);
            }

            // Selection follows the current menu type every frame. If two buttons share a type,
            // the one whose LateUpdate runs later ends each frame selected.
            if (MainNGUIController.Instance.CurrentMenuType == _type)
            {
                isSelected = true;
            }
            else if (MainNGUIController.Instance.CurrentMenuType != _type)
            {
                isSelected = false;
            }
        }

        void OnClick()
        {
            // MenuType.Other only shows a fixed tip and opens nothing.
            if (type == MenuType.Other)
            {
                DialogRootController.instance.ShowTipDialog("该功能尚未开启");
                return;
            }

            // Locked features show their Description and return before any menu opens. Both store
            // types are gated by the Normal shop and set the shop type to Normal.
            switch (type)
            {
                case MenuType.Adventure:
                    if (!GameClient.Client.Campaign.GetFunc(CampaignType.Normal).Unlocked)
                    {
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Campaign.GetFunc(CampaignType.Normal).Description);
                        return;
                    }
                    break;
                case MenuType.Arena:
                    if (!GameClient.Client.Arena.GetFunc().Unlocked)
                    {
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Arena.GetFunc().Description);
                        return;
                    }
                    UIInfo.CanUpdateEnemy = true;
                    break;
                case MenuType.NormalStore:
                case MenuType.ArenaStore:
                    if (!GameClient.Client.Shop.GetFunc(ShopType.Normal).Unlocked)
                    {
                        DialogRootController.instance.ShowTipDialog(GameClient.Client.Shop.GetFunc(ShopType.Normal).Description);
                        return;
                    }
                    UIInfo.ShowShopType = ShopType.Normal;
                    break;
                case MenuType.HeroList:
                    UIInfo.ShowHeroClass = 0;
                    break;
                default:
                    break;
            }

            bool _fadeIn = true;
            int _curMenuCount = 1;
            // Selecting here applies the visuals at once, rather than waiting for the next
            // LateUpdate check.
            isSelected = true;
            MenuRootController.instance.ShowMenu(type, _fadeIn, _curMenuCount);
        }


        UnityEngine.Vector3 scaleSpeed;
        /// <summary>
        /// Tints the sprite white or UIData.Gray using the same unlock checks as OnClick. None is
        /// always gray, and types without a check stay white. If no sprite is assigned, it falls
        /// back to this object's own UISprite.
        /// </summary>
        void SetButtonActive()
        {
            if (sprButton == null)
            {
                sprButton = GetComponent<UISprite>();
            }
            bool _unlock = true;
            switch (type)
            {
                case MenuType.None:
                    _unlock = false;
                    break;
                case MenuType.Adventure:
                    if (!GameClient.Client.Campaign.GetFunc(CampaignType.Normal).Unlocked)
                    {
                        _unlock = false;
                    }
                    break;
                case MenuType.Arena:
                    if (!GameClient.Client.Arena.GetFunc().Unlocked)
                    {
                        _unlock = false;
                    }
                    break;
                case MenuType.NormalStore:
                case MenuType.ArenaStore:
                    if (!GameClient.Client.Shop.GetFunc(ShopType.Normal).Unlocked)
                    {
                        _unlock = false;
                    }
                    break;
                default:
                    break;
            }
            sprButton.color = _unlock ? Color.white : UIData.Gray;
        }
    }
}
