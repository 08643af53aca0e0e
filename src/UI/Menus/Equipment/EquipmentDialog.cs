/*
 * Runs a two-panel equipment dialog: an info panel for one item or hero equipment slot, and a
 * fusion panel that slides in and walks down an item's recipe tree one step at a time. State that
 * must outlive the dialog lives in static UIInfo fields. OnEnable rebuilds from those fields, and
 * OnDisable and OnShow save the current recipe chain back to them. InfoButton acts on the slot's
 * equip state: it equips, opens enchanting, shows a tip, or opens the fusion panel at step 0.
 * SetProductData fills one step, and TopItemButton, SubItemButton and ProductButton move along the
 * chain. UIInfo.IsNewRuneStoneInfo is true while the fusion panel is hidden, and the info button's
 * caption depends on it.
 */
using GameClient;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace UI
{
    /// <summary>
    /// Scene-placed controller; the serialized info and product groups hold every widget it writes
    /// to.
    /// </summary>
    public class EquipmentDialog : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the latest instance; RuneStoneLeftButton reaches InfoButton through it.
        /// </summary>
        public static EquipmentDialog instance;
        public UIScrollView scrollView;

        public UIRuneStoneInfo info;
        public UIRuneStoneProduct product;

        /// <summary>
        /// Star toggles for the enchant level; SetEnchantRanking shows only as many as the maximum
        /// level.
        /// </summary>
        public UIToggle[] togStars;

        public GameObject goEnchantLv;

        public UIWidget widBG;

        /// <summary>
        /// Converted with UIData.Get16Color and passed as the first colour argument of the
        /// GetDescription calls in SetInfoData.
        /// </summary>
        public Color32 baseColor = new Color32(0, 200, 0, 255);
        /// <summary>
        /// Passed as the second colour only to RuneStoneInfo.GetDescription, so it matters only
        /// when a slot is shown.
        /// </summary>
        public Color32 plusColor = new Color32(0, 0, 200, 255);
        /// <summary>
        /// Picked by index: 0, 1, 2, 5 and 6 caption the info button, and 3, 4 and 7 caption the
        /// fusion panel's button, so reordering changes what each state shows.
        /// </summary>
        string[] infoButtonText = new string[] { "合成公式", "装备", "确定", "合成", "返回", "获得途径", "强化", "一键合成" };
        /// <summary>
        /// Index 0 is a prefix followed by a required hero level, index 1 is shown when the hero
        /// meets it, and index 2 is the tip for missing materials.
        /// </summary>
        string[] promiseText = new string[] { "需求英雄等级：", "装备后会与该英雄绑定", "合成材料不足" };

        private void Awake()
        {
            instance = this;
        }

        #region 实装 OnShow/OnEnable/OnDisable
        /// <summary>
        /// Subscribes before rebuilding, so later OnBack/OnShow events refresh or save this dialog;
        /// the call with no arguments passes UpdateData's dialog filter because nowType is null.
        /// </summary>
        private void OnEnable()
        {
            // UpdateData ignores events whose nowType targets another dialog.
            MainNGUIController.Instance.OnBack += UpdateData;
            MainNGUIController.Instance.OnShow += SetShowData;
            UpdateData();
        }
        private void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= UpdateData;
            MainNGUIController.Instance.OnShow -= SetShowData;
            // Saves the chain before the fusion root is deactivated, so the next OnEnable can
            // replay it.
            SetShowData();
            if (product.goProduct.activeSelf)
                product.goProduct.SetActive(false);
        }
        #endregion
        /// <summary>
        /// Restores either the info-only view or the saved fusion chain. A saved list whose first
        /// entry is null counts as "no chain", just like the flag.
        /// </summary>
        private void UpdateData(MainNGUIType lastType = null, MainNGUIType nowType = null)
        {
            if (nowType != null && nowType.dialog != DialogType.Equipment) return;
            if (UIInfo.IsNewRuneStoneInfo || (UIInfo.ShowProductItemData != null && UIInfo.ShowProductItemData[0] == null))
            {
                IniRuneStoneInfo();
            }
            else
            {
                IniShowProduct();
                // Replays steps 0 through ShowProductIndex in order, because SetProductData can
                // add only one new top button per call. For example, a saved index of 2 calls it
                // for 0, 1 and 2.
                for (int i = 0; i <= UIInfo.ShowProductIndex; i++)
                {
                    SetProductData(UIInfo.ShowProductItemData[i], i);
                }
            }
            // Runs after IniRuneStoneInfo or IniShowProduct has set IsNewRuneStoneInfo, so the
            // button caption matches the panel that is now showing.
            SetInfoData(UIInfo.ShowRuneStoneInfo, UIInfo.ShowItemData);

            // Delayed by name so the reset runs after this frame's layout changes; the string must
            // stay equal to the method name UpdateScrollView.
            Invoke("UpdateScrollView", 0.01f);
        }
        /// <summary>
        /// Copies the data of every top button, including hidden ones past product.index, while the
        /// restore replays only up to the saved index.
        /// </summary>
        private void SetShowData(MainNGUIType lastType = null, MainNGUIType nowType = null)
        {
            UIInfo.ShowProductIndex = product.index;
            List<ItemData> _list = new List<ItemData>();
            foreach (var item in product.topItems)
            {
                _list.Add(item.data);
            }
            UIInfo.ShowProductItemData = _list;
        }

        private void UpdateScrollView()
        {
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Snaps both panels to x = 0 (keeping their y) and makes the fusion panel fully
        /// transparent. The flag is set before CheckLeftButton so the hidden-panel captions are
        /// used.
        /// </summary>
        private void IniRuneStoneInfo()
        {
            UIInfo.IsNewRuneStoneInfo = true;
            info.goInfo.transform.localPosition = new Vector3(0, info.goInfo.transform.localPosition.y, 0);
            product.activeProduct.alpha = 0.0f;

            CheckLeftButton();

            product.goProduct.transform.localPosition = new Vector3(0, product.goProduct.transform.localPosition.y, 0);
        }
        /// <summary>
        /// 设置显示信息
        /// </summary>
        public void SetInfoData(RuneStoneInfo _info, ItemData _data)
        {
            // info.info may be null (item only), and info.data is then the only source for the
            // display.
            info.info = _info;
            info.data = _data;

            RuneStone runeStone = _data as RuneStone;
            // When only a slot is given, the slot's own Data item supplies the icon, name and text
            // below.
            if (_info != null && _data == null)
                info.data = _info.Data;

            // Stars and highlight are reset first; CheckLeftButton turns them back on for Equiped
            // and CanEquip slots.
            SetEnchantRanking(0, 0);
            info.goLight.SetActive(false);
            if (_info != null)
            {
                CheckLeftButton();
                // Red premise when the hero's level is below the item's requirement. For example,
                // hero 20 against a required 25 shows prefix 0 plus "25" in red; otherwise it
                // shows text 1 in green.
                if (_info.Hero.Level < _info.Data.HeroLevel)
                {
                    info.labPremise.text = promiseText[0] + _info.Data.HeroLevel.ToString();
                    info.labPremise.color = UIData.ComDarkRed;
                }
                else
                {
                    info.labPremise.text = promiseText[1];
                    info.labPremise.color = UIData.ComDarkGreen;
                }
            }
            else
            {
                // Item-only path: the button is always enabled, and its caption depends on whether
                // the fusion panel is hidden.
                if (UIInfo.IsNewRuneStoneInfo)
                {
                    info.button.IsEnable = true;
                    // No sub-items means SetProductData will show drop sources rather than a
                    // recipe, so caption 5 is used instead of 0.
                    if (info.data.SubItems.Count == 0)
                    {
                        info.labButtonText.text = infoButtonText[5];
                    }
                    else
                    {
                        info.labButtonText.text = infoButtonText[0];
                    }
                }
                else
                {
                    info.button.IsEnable = true;
                    if (_info != null)
                    {
                        if (_info.CanIntensify)
                        {
                            info.labButtonText.text = infoButtonText[6];
                        }
                        else
                        {
                            info.labButtonText.text = infoButtonText[2];
                        }
                    }
                }

                // Rune stones show their required hero level, always in green here, because no
                // hero is attached to compare against.
                if (runeStone != null)
                {
                    info.labPremise.text = promiseText[0] + runeStone.HeroLevel.ToString();
                }
                info.labPremise.color = UIData.ComDarkGreen;
            }

            // Icon and frame each load their atlas by name through UIData.GetUIAtlas before the
            // sprite name is set.
            info.sprIcon.atlas = UIData.GetUIAtlas(info.data.Icon.Content.AtlasName);
            info.sprIcon.spriteName = info.data.Icon.Content.SpriteName;

            info.sprFrame.atlas = UIData.GetUIAtlas(info.data.Icon.Frame.AtlasName);
            info.sprFrame.spriteName = info.data.Icon.Frame.SpriteName;

            info.labName.text = info.data.Name;
            // NGUI colour tags wrap the owned amount; StrColorEnd closes only the orange tag.
            info.labAmount.text = UIData.StrColorDarkRed + "拥有 " + UIData.StrColorOrange + info.data.NowAmount.ToString() + UIData.StrColorEnd + " 件";

            // A slot's description gets both colours, a rune stone's gets only the base colour,
            // and other items use plain GetDescription.
            if (info.info != null)
            {
                info.labIntro.text = info.info.GetDescription(UIData.Get16Color(baseColor), UIData.Get16Color(plusColor));
            }
            else if (info.data is RuneStone)
            {
                info.labIntro.text = (info.data as RuneStone).GetDescription(UIData.Get16Color(baseColor));
            }
            else
            {
                info.labIntro.text = info.data.GetDescription();
            }

            info.labStory.text = info.data.Story;
        }
        /// <summary>
        /// Sets the info button from the slot's equip state and does nothing without a slot. For
        /// fusable or missing items, the button is enabled only while the fusion panel is hidden,
        /// since pressing it opens that panel.
        /// </summary>
        private void CheckLeftButton()
        {
            if (info.info != null)
            {
                switch (info.info.GetEquipState())
                {
                    case RuneStoneEquipState.Equiped:
                        // Shows the slot's current level out of its maximum; for example, Level 3
                        // of MaxLevel 5 lights three of five stars.
                        SetEnchantRanking(info.info.Level.Level, info.info.Level.MaxLevel);
                        info.button.IsEnable = true;
                        if (info.info.CanIntensify)
                        {
                            info.labButtonText.text = infoButtonText[6];
                        }
                        else
                        {
                            info.labButtonText.text = infoButtonText[2];
                        }
                        break;
                    case RuneStoneEquipState.CanEquip:
                        info.button.IsEnable = true;
                        info.labButtonText.text = infoButtonText[1];
                        // Only a slot that can be equipped now gets the highlight.
                        info.goLight.SetActive(true);
                        break;
                    case RuneStoneEquipState.RequireLevel:
                        // Enabled so InfoButton can show the level-requirement tip.
                        info.button.IsEnable = true;
                        info.labButtonText.text = infoButtonText[1];
                        break;
                    case RuneStoneEquipState.CanBeFusedRequireLevel:
                    case RuneStoneEquipState.CanBeFused:
                        if (UIInfo.IsNewRuneStoneInfo)
                        {
                            info.button.IsEnable = true;
                            info.labButtonText.text = infoButtonText[0];
                        }
                        else
                        {
                            // While the fusion panel is open, the button is disabled and shows
                            // caption 1.
                            info.button.IsEnable = false;
                            info.labButtonText.text = infoButtonText[1];
                        }
                        break;
                    case RuneStoneEquipState.NotHave:
                        if (UIInfo.IsNewRuneStoneInfo)
                        {
                            info.button.IsEnable = true;
                            // Same choice as for a bare item: no recipe means drop sources, so
                            // caption 5.
                            if (info.info.Data.SubItems.Count == 0)
                            {
                                info.labButtonText.text = infoButtonText[5];
                            }
                            else
                            {
                                info.labButtonText.text = infoButtonText[0];
                            }
                        }
                        else
                        {
                            info.button.IsEnable = false;
                            info.labButtonText.text = infoButtonText[1];
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 设置强化等级星级
        /// </summary>
        private void SetEnchantRanking(int _ranking, int _maxRanking)
        {
            if (_maxRanking <= 0)
            {
                goEnchantLv.SetActive(false);
                return;
            }

            goEnchantLv.SetActive(true);
            for (int i = 0; i < togStars.Length; i++)
            {
                if (i < _maxRanking)
                {
                    togStars[i].gameObject.SetActive(true);
                    togStars[i].value = (i < _ranking);
                }
                else
                {
                    togStars[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 设置合成列表信息
        /// </summary>
        public void SetProductData(ItemData _data, int _index)
        {
            if (_data == null)
                return;

            product.index = _index;

            // Adds one button when the step is new. The button is cloned from the last one and
            // nested under it at x = 150, so the chain grows to the right.
            if (product.index >= product.topItems.Count)
            {
                TopItemButton _item = Instantiate(product.topItems[product.topItems.Count - 1]) as TopItemButton;
                _item.transform.SetParent(product.topItems[product.topItems.Count - 1].transform);
                _item.transform.localScale = new Vector3(1, 1, 1);
                _item.transform.localPosition = new Vector3(150, 0, 0);
                _item.leftArrow.SetActive(true);
                _item.index = product.index;
                product.topItems.Add(_item);
            }

            product.topItems[_index].gameObject.SetActive(true);
            product.topItems[_index].data = _data;
            product.topItems[_index].itemIcon.SetItemIconData(_data);
            product.topItems[_index].togIcon.Set(true);
            // Hiding the next button also hides every deeper clone, since each clone is a child of
            // the one before; the visible chain therefore ends at this step.
            if (_index < product.topItems.Count - 1)
                product.topItems[_index + 1].gameObject.SetActive(false);

            // The scroll reset waits a frame so the button just activated or cloned is included.
            StartCoroutine(SetBarValue());

            product.labName.text = _data.Name;
            int _count = _data.SubItems.Count;

            // Leaf item: shows drop sources and caption 4; ProductButton treats a leaf as "go back
            // one step".
            if (_count == 0)
            {
                product.goNeedItems.SetActive(false);
                product.goGetPlace.SetActive(true);
                product.labButtonText.text = infoButtonText[4];
                product.itemIcon.SetItemIconData(_data);
                var _places = _data.DroppedCampaigns;
                // Fills the place slots from the campaign list and hides unused slots; campaigns
                // beyond the slot count are not shown.
                for (int i = 0; i < product.getPlace.Length; i++)
                {
                    if (i < _places.Count)
                    {
                        product.getPlace[i].sprIcon.atlas = UIData.GetUIAtlas(_places[i].Icon.AtlasName);
                        product.getPlace[i].sprIcon.spriteName = _places[i].Icon.SpriteName;

                        // Chapter.Index starts at 0 and is shown plus one, so index 0 appears as
                        // chapter 1.
                        product.getPlace[i].labSection.text = UIData.StrColorBrown + "第" + (_places[i].Chapter.Index + 1) + "章";
                        if (_places[i].Chapter.CampaignType == CampaignType.Elite)
                            product.getPlace[i].labSection.text += UIData.StrColorDarkRed + " 精英" +
                                UIData.StrColorEnd;

                        if (_places[i].MyInfo.Unlocked)
                        {
                            // Remaining plays appear only for unlocked stages with a positive
                            // limit, as remaining/limit, e.g. 3/5.
                            if (_places[i].PlayLimit > 0)
                                product.getPlace[i].labSection.text +=
                                    " （" + _places[i].MyInfo.RemainPlayTimes + "/" + _places[i].PlayLimit + "）";
                        }
                        else
                        {
                            product.getPlace[i].labSection.text += UIData.StrColorDarkRed + "（未开启）" +
                                UIData.StrColorEnd;
                        }

                        product.getPlace[i].labLevelName.text = _places[i].MapName;

                        // Setting Data also activates the button's object through its setter.
                        product.getPlace[i].button.Data = _places[i];
                        product.getPlace[i].goActive.SetActive(true);
                    }
                    else
                    {
                        product.getPlace[i].goActive.SetActive(false);
                    }
                }
                // With no drop stage, a tip chosen by the item's GetWay explains where it comes
                // from.
                if (_places.Count > 0)
                {
                    product.labNoPlaceTip.gameObject.SetActive(false);
                }
                else
                {
                    product.labNoPlaceTip.gameObject.SetActive(true);
                    switch (_data.GetWay)
                    {
                        case ItemGetWay.ArenaShop:
                            product.labNoPlaceTip.text = "可以从竞技场商店兑换获得";
                            break;
                        case ItemGetWay.MeleeShop:
                            product.labNoPlaceTip.text = "可以从实时角斗场商店兑换获得";
                            break;
                        case ItemGetWay.Altar:
                            product.labNoPlaceTip.text = "可以从祭坛中召唤获得";
                            break;
                        case ItemGetWay.GuildShop:
                            product.labNoPlaceTip.text = "可以从公会商店兑换获得";
                            break;
                        default:
                            product.labNoPlaceTip.text = "该物品暂不由关卡掉落";
                            break;
                    }
                }
            }
            else
            {
                product.goNeedItems.SetActive(true);
                product.goGetPlace.SetActive(false);

                product.labName.text = _data.Name;

                product.sprItemIcon.atlas = UIData.GetUIAtlas(_data.Icon.Content.AtlasName);
                product.sprItemIcon.spriteName = _data.Icon.Content.SpriteName;

                product.sprItemFrame.atlas = UIData.GetUIAtlas(_data.Icon.Frame.AtlasName);
                product.sprItemFrame.spriteName = _data.Icon.Frame.SpriteName;

                // Any quick-fuse state other than NoFuse shows the quick-fuse gold and caption 7;
                // otherwise the plain fusion cost and caption 3.
                if (_data.GetQuickFuseState() != ItemFuseState.NoFuse)
                {
                    product.labCostText.text = "一键合成花费：" + _data.QuickFuseGold;
                    product.labButtonText.text = infoButtonText[7];
                }
                else
                {
                    product.labCostText.text = "合成花费：" + _data.FusionGoldCost;
                    product.labButtonText.text = infoButtonText[3];
                }

                float _width = (_count - 1) * 150;

                product.sprLine.width = (int)_width + 6;
                // A single input gets only the large arrow; several inputs get the line, the
                // sub-line and the small arrow.
                if (_count == 1)
                {
                    product.sprLine.gameObject.SetActive(false);
                    product.sprLine0.gameObject.SetActive(false);
                    product.sprArrowS.gameObject.SetActive(false);
                    product.sprArrowL.gameObject.SetActive(true);
                }
                else
                {
                    product.sprLine.gameObject.SetActive(true);
                    product.sprLine0.gameObject.SetActive(true);
                    product.sprArrowS.gameObject.SetActive(true);
                    product.sprArrowL.gameObject.SetActive(false);
                }

                var _items = _data.SubItems;
                var _itemsA = _data.SubItemAmount;
                // Shows at most branchItem.Length inputs; SubItemAmount is read in parallel with
                // SubItems by index.
                for (int i = 0; i < product.branchItem.Length; i++)
                {
                    if (i < _count)
                    {
                        product.branchItem[i].goActive.SetActive(true);
                        product.branchItem[i].data = _items[i];
                        product.branchItem[i].itemIcon.SetItemIconData(product.branchItem[i].data);
                        string _str = string.Empty;
                        // Red when owned is below required, e.g. 1/3; dark green otherwise, e.g.
                        // 3/3.
                        if (_items[i].NowAmount < _itemsA[i])
                        {
                            _str = UIData.StrColorRed;
                        }
                        else
                        {
                            _str = UIData.StrColorDarkGreen;
                        }
                        product.branchItem[i].labNowAcount.text = "[c]" + UIData.StrColorBrown +
                            _str + _items[i].NowAmount + "[-]/" + _itemsA[i] + "[-]";

                        product.branchItem[i].goActive.transform.localPosition =
                            new Vector3((i * 150) - (_width / 2), product.branchItem[i].goActive.transform.localPosition.y, 0);
                    }
                    else
                    {
                        product.branchItem[i].goActive.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// 设置前置物品列表滚动组件的位置
        /// </summary>
        private IEnumerator SetBarValue()
        {
            yield return null;
            product.topScrollView.ResetPosition();
            product.topBar.value = 1.0f;
        }

        /// <summary>
        /// 详情按钮
        /// </summary>
        public void InfoButton()
        {
            // A disabled button does nothing, which is how CheckLeftButton blocks presses while
            // the fusion panel is open.
            if (!info.button.IsEnable) return;

            // The fusion root is activated before any branch runs, even in branches that end up
            // closing the dialog.
            if (!product.goProduct.activeSelf)
                product.goProduct.SetActive(true);
            if (info.info != null)
            {
                switch (info.info.GetEquipState())
                {
                    case RuneStoneEquipState.Equiped:

                        if (!info.info.CanIntensify)
                        {
                            DialogRootController.instance.CloseDialog();
                        }
                        else
                        {
                            // Enchanting opens only when its feature is unlocked; otherwise the
                            // feature's description is shown as a tip.
                            if (Client.RuneStone.GetIntensifyFunc().Unlocked)
                            {
                                UIInfo.ShowEnchantHeroInfo = info.info.Hero;
                                UIInfo.ShowEnchantEquipmentInfo = info.info;
                                // The flag is set before the enchant menu opens so the next
                                // rebuild of this dialog starts in info-only mode.
                                UIInfo.IsNewRuneStoneInfo = true;
                                MenuRootController.instance.ShowMenu(MenuType.Enchant, false, 1);
                            }
                            else
                            {
                                DialogRootController.instance.ShowTipDialog(Client.RuneStone.GetIntensifyFunc().Description);
                            }
                        }
                        break;
                    case RuneStoneEquipState.CanEquip:
                        // Equip reports back asynchronously. On success, UIInfo.EquiptmentAction
                        // gets this slot; the dialog closes either way.
                        info.info.Equip((bool ret) =>
                        {
                            if (ret)
                            {
                                UIInfo.EquiptmentAction(new List<RuneStoneInfo>() { info.info });
                            }
                            DialogRootController.instance.CloseDialog();
                        });
                        break;
                    case RuneStoneEquipState.RequireLevel:
                        DialogRootController.instance.ShowTipDialog(promiseText[0] + info.info.Data.HeroLevel.ToString());
                        break;
                    // Fusable and missing items both open the fusion panel with the slot's item as
                    // step 0.
                    case RuneStoneEquipState.CanBeFusedRequireLevel:
                    case RuneStoneEquipState.CanBeFused:
                        ShowProduct();
                        SetProductData(info.info.Data, 0);
                        break;
                    case RuneStoneEquipState.NotHave:
                        ShowProduct();
                        SetProductData(info.info.Data, 0);
                        break;
                }
            }
            else
            {
                // Item only: opens the fusion panel if it is hidden, otherwise closes the dialog.
                if (UIInfo.IsNewRuneStoneInfo)
                {
                    ShowProduct();
                    SetProductData(info.data, 0);
                }
                else
                {
                    DialogRootController.instance.CloseDialog();
                    return;
                }
            }

            // Refreshes the info panel after ShowProduct has changed the flag, so the caption and
            // enabled state follow.
            SetInfoData(info.info, info.data);
        }
        /// <summary>
        /// 初始化显示信息
        /// </summary>
        private void IniShowProduct()
        {
            info.goInfo.transform.SetLocalPositionX(-widBG.width / 2 - 5);
            product.goProduct.transform.SetLocalPositionX(widBG.width / 2 + 5);
            product.activeProduct.alpha = 1.0f;
            UIInfo.IsNewRuneStoneInfo = false;
        }
        /// <summary>
        /// 显示合成界面
        /// </summary>
        private void ShowProduct()
        {
            info.tweInfo.target = new Vector3(-widBG.width / 2 - 5, 0, 0);
            info.tweInfo.enabled = true;
            product.tweProduct.target = new Vector3(widBG.width / 2 + 5, 0, 0);

            // In TV mode, once the slide ends, the first top button's focus limits are set to the
            // scroll panel's left and right world edges (corner 0 is bottom-left, corner 2 is
            // top-right). HideProduct replaces this handler with its own.
            if (JoystickInputController.FocusableManager.TVMode)
            {
                product.tweProduct.onFinished = () =>
                {
                    JoystickInputController.ScrollViewButtonFocusableItem focusableItem = product.topItems[0].GetComponent<JoystickInputController.ScrollViewButtonFocusableItem>();
                    if (focusableItem != null)
                    {
                        focusableItem.LeftX = product.topScrollView.panel.worldCorners
                            [0].x;
                        focusableItem.RightX = product.topScrollView.panel.worldCorners
                            [2].x;
                    }
                };
            }

            product.tweProduct.enabled = true;
            product.tweAlpha.PlayForward();
            UIInfo.IsNewRuneStoneInfo = false;
        }
        /// <summary>
        /// 隐藏合成界面
        /// </summary>
        private void HideProduct()
        {
            info.tweInfo.target = new Vector3(0, 0, 0);
            info.tweInfo.enabled = true;
            product.tweProduct.target = new Vector3(0, 0, 0);

            if (JoystickInputController.FocusableManager.TVMode)
            {
                product.tweProduct.onFinished = () =>
                {
                    if (product.goProduct.activeSelf)
                        product.goProduct.SetActive(false);
                };
            }

            product.tweProduct.enabled = true;
            product.tweAlpha.PlayReverse();

            // At this point the flag is still false, so fusable or missing slots get a disabled
            // button here.
            CheckLeftButton();
            UIInfo.IsNewRuneStoneInfo = true;
        }
        /// <summary>
        /// 前置物品上方按钮回调
        /// </summary>
        public void TopItemButton(int _index)
        {
            SetProductData(product.topItems[_index].data, _index);
        }

        /// <summary>
        /// 前置物品下方按钮回调
        /// </summary>
        public void SubItemButton(int _index)
        {
            SetProductData(product.branchItem[_index].data, product.index + 1);
        }

        /// <summary>
        /// 合成按钮回调
        /// </summary>
        public void ProductButton()
        {
            if (product.topItems[product.index].data.SubItems.Count == 0)
            {
                if (product.index > 0)
                {
                    SetProductData(product.topItems[product.index - 1].data, product.index - 1);
                }
                else
                {
                    HideProduct();
                    // Repeated after HideProduct has set IsNewRuneStoneInfo to true, so this call
                    // picks the hidden-panel captions and enables the button.
                    CheckLeftButton();
                }
            }
            else
            {
                switch (product.topItems[product.index].data.GetQuickFuseState())
                {
                    case ItemFuseState.CanBeFused:
                        // Fusion reports back asynchronously. On success, after the effect plays,
                        // the parent step is refilled with updated counts (e.g. from step 2 to
                        // step 1, or step 0 is refilled), and the info panel's amounts are
                        // refreshed.
                        product.topItems[product.index].data.QuickFuse((bool ret) =>
                        {
                            if (ret)
                            {
                                product.equipEffect.Play(() =>
                                {
                                    if (product.index > 0)
                                    {
                                        SetProductData(product.topItems[product.index - 1].data, product.index - 1);
                                    }
                                    else
                                    {
                                        SetProductData(product.topItems[product.index].data, product.index);
                                    }
                                    SetInfoData(info.info, info.data);
                                });
                            }
                        });
                        break;
                    case ItemFuseState.NeedSubItem:
                        // Missing materials show tip 2; a gold shortfall has its own tip.
                        DialogRootController.instance.ShowTipDialog(promiseText[2]);
                        break;
                    case ItemFuseState.NoGold:
                        DialogRootController.instance.ShowTipDialog("金币不足");
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
