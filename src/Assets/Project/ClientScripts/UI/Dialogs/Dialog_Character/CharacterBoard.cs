/*
 * Fills the hero detail board from one HeroInfo and keeps it current while it is open. SetInfo
 * does all the drawing. When it gets the same hero it was last given, it compares saved snapshots
 * of level, battle points, exp and skill points and plays tweens only for the values that changed.
 * When it gets a different hero, it resets the effects and skips the animations. Update redraws
 * the skill-point labels each frame, animates the exp bar toward its target, and redraws the whole
 * board once a dialog has closed over the Character menu. OnEnable and OnDisable pair the OnBack
 * subscription, and SetHeroUnlocked runs last so its locked-state overrides win.
 */
using GameClient;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XPlugin.Security;

namespace UI
{

    /// <summary>
    /// 英雄在看板中的样子
    /// </summary>
    public class CharacterBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so CharacterNextButton can reach the board and call SetInfo; the last board
        /// to wake is the one held here.
        /// </summary>
        public static CharacterBoard instance;

        public CharacterRotate characterRotate;
        public HeroInfoState state;
        public HeroInfoAttribute attribute;
        public HeroInfoSkill skill;
        public TalentPage talent;
        public HeroIntroduction introduction;
        public HeroInfoToggle infoToggle;
        public HeroRatingUpEffect heroRatingUpEffect;
        public CharacterNextButton[] butNext;
        public GameObject goLock;
        public GameObject goUnlock;
        public TalentButton TalentButton;
        public CommonRedPoint SkillRedPoint;

        /// <summary>
        /// The hero shown last; SetInfo compares it by reference to choose between the
        /// animate-changes path and the full-reset path.
        /// </summary>
        private HeroInfo info;
        /// <summary>
        /// Set true while any dialog covers the board, so Update redraws exactly once after the
        /// dialog closes back to the Character menu.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Snapshots taken at the end of every SetInfo; the next SetInfo for the same hero compares
        /// against them to decide which tweens to play.
        /// </summary>
        private int lastLv;
        private int lastBattle;
        private int lastExp;
        private int lastSkillPoint;

        /// <summary>
        /// Level plus the fraction of exp into that level, e.g. level 5 with 30/100 exp is 5.3;
        /// Update damps nowLv toward targetLv.
        /// </summary>
        private float nowLv;
        private float targetLv;
        /// <summary>
        /// Velocity state that Mathf.SmoothDamp reads and writes between frames; it must persist
        /// across calls for the damping to be smooth.
        /// </summary>
        private float refSpeed;
        private float durTime = 0.1f;

        private void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // A null ShowHeroInfo makes SetInfo fall back to the first owned hero; an unknown
            // toggle value opens the intro tab, the same as the hero case.
            SetInfo(UIInfo.ShowHeroInfo);
            switch (UIInfo.ShowCharacterToggle)
            {
                case (int)InfoToggleType.hero:
                    infoToggle.ShowIntro();
                    break;
                case (int)InfoToggleType.skill:
                    infoToggle.ShowSkill();
                    break;
                case (int)InfoToggleType.upgrade:
                    infoToggle.ShowUpLv();
                    break;
                default:
                    infoToggle.ShowIntro();
                    break;
            }

            // Removed again in OnDisable; without that pairing, each enable would add another
            // handler and OnBack would redraw several times.
            MainNGUIController.Instance.OnBack += OnBack;
        }

        void OnDisable()
        {
            WsClient.Ins.AddAllWait();
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        void Update()
        {
            // Skill point and gold labels are refreshed every frame only while the skill panel is
            // visible, because the restore countdown changes without any call to SetInfo.
            if (skill.labSkillPointTime.gameObject.activeInHierarchy)
            {
                skill.labSkillPoint.text = Client.Hero.SkillPoint.NowValue.ToString() + "/" + Client.Hero.SkillPoint.MaxValue.ToString();
                skill.labGold.text = Client.Me.Gold.Amount.ToString();
                // Pulses the skill point label when the value differs from the last frame's; the
                // snapshot below keeps it to one pulse per change.
                if (skill.tweSkillPoint.gameObject.activeInHierarchy && lastSkillPoint != Client.Hero.SkillPoint.NowValue)
                {
                    skill.tweSkillPoint.ResetToBeginning();
                    skill.tweSkillPoint.PlayForward();
                }
                lastSkillPoint = Client.Hero.SkillPoint.NowValue;

                if (Client.Hero.SkillPoint.IsRestoring)
                {
                    skill.labSkillPointTime.text = CommonUtil.GetSimpleFormatTime(Client.Hero.SkillPoint.RestoreNextTime) + "后获得一点技能点数";
                }
                else
                {
                    skill.labSkillPointTime.text = "技能点数已满";
                }
            }

            // A dialog opening over the board arms isUpdate; once no dialog is shown and the
            // Character menu is current, the board redraws once and disarms.
            if (isUpdate && MainNGUIController.Instance.CurrentDialogType == DialogType.None && MainNGUIController.Instance.CurrentMenuType == MenuType.Character)
            {
                DataUpdate();
                isUpdate = false;
            }
            else if (!isUpdate && MainNGUIController.Instance.CurrentDialogType != DialogType.None)
            {
                isUpdate = true;
            }

            // Exp bar animation: the bar shows only the fraction of nowLv, so a level-up from 5.3
            // to 6.1 fills the bar to full, wraps to 0, then stops near 0.1.
            if (nowLv != targetLv)
            {
                nowLv = Mathf.SmoothDamp(nowLv, targetLv, ref refSpeed, durTime);
                state.proExp.value = Mathf.Repeat(nowLv, 1f);
            }
        }

        /// <summary>
        /// 直接传人
        /// </summary>
        /// <param name="_info"></param>
        public void SetInfo(HeroInfo _info)
        {
            // With no hero given, the first owned hero is used; if that is null too, only the
            // talent button and the skill red point are cleared.
            if (_info == null)
            {
                _info = Client.Me.GetMyHeros()[0];
                if (_info == null)
                {
                    this.TalentButton.SetData(null);
                    SkillRedPoint.SetData(null);
                    return;
                }
            }

            this.TalentButton.SetData(_info);
            SkillRedPoint.SetData(_info.SkillMark);
            // Same hero as before: the data was refreshed, so only the values that changed against
            // the snapshots get a tween or a sound.
            if (info == _info)
            {
                //经验升级动效
                if (lastLv != _info.Level)
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Exp_Up, false, AudioState.Play);   //播放经验升起的音效
                    state.twePos.ResetToBeginning();
                    state.twePos.PlayForward();
                    state.tweAlpha.ResetToBeginning();
                    state.tweAlpha.PlayForward();
                }
                if (lastBattle != _info.BattlePoint)
                {
                    state.tweScaleBattlePower.ResetToBeginning();
                    state.tweScaleBattlePower.PlayForward();
                }
                if (lastExp != _info.Level.Exp)
                {
                    state.tweScaleExp.ResetToBeginning();
                    state.tweScaleExp.PlayForward();
                }

                if (skill.tweSkillPoint.gameObject.activeInHierarchy && lastSkillPoint != Client.Hero.SkillPoint.NowValue)
                {
                    skill.tweSkillPoint.ResetToBeginning();
                    skill.tweSkillPoint.PlayForward();
                }

                // Only the target moves here, so Update animates the bar from the old level
                // fraction to the new one; info and _info are the same object in this branch.
                targetLv = (int)info.Level.Level + ((float)info.Level.NowLevelExp / (float)info.Level.NowLevelMaxExp);
            }
            else
            {
                // New hero: this clears the rating, skill-add and equipment effects and the level
                // tweens left over from the previous hero.
                ShowHeroRatingUpEffect(false);
                for (int i = 0; i < skill.skill.Length; i++)
                {
                    skill.skill[i].butAdd.goEffect.SetActive(false);        //reset skill add effect
                }
                for (int i = 0; i < state.equIcons.Length; i++)
                {
                    state.equIcons[i].goEquiptEffect.SetActive(false);     //reset equipment effect
                    state.equIcons[i].goEquiptLight.SetActive(false);
                }
                state.twePos.ResetToBeginning();
                state.twePos.enabled = false;
                state.tweAlpha.ResetToBeginning();
                state.tweAlpha.enabled = false;
                // nowLv is snapped to targetLv so switching heroes does not animate the bar
                // between two different heroes' levels.
                nowLv = targetLv = (int)_info.Level.Level + ((float)_info.Level.NowLevelExp / (float)_info.Level.NowLevelMaxExp);
                state.proExp.value = ((float)_info.Level.NowLevelExp / (float)_info.Level.NowLevelMaxExp);
            }
            // Snapshot for the next comparison; it must come after the branch above, which reads
            // the previous values.
            lastLv = _info.Level;
            lastBattle = _info.BattlePoint;
            lastExp = _info.Level.Exp;
            lastSkillPoint = Client.Hero.SkillPoint.NowValue;
            info = _info;
            // Written back so OnEnable and CharacterNextButton start from the hero on screen,
            // including the fallback hero chosen above.
            UIInfo.ShowHeroInfo = _info;
            //评分数据获取
            var iconInfo = _info.GetIcon();
            //上角模型
            characterRotate.ShowSingleHero(_info.Data);
            //状态显示
            state.butConjure.SetRedPiont(_info.IsUnlocked ? info : null);
            state.butRatingUp.SetRedPiont(_info.IsUnlocked ? info : null);
            state.sprCareerIcon.spriteName = UIData.HeroCareerIconName + _info.Data.Career.ID;
            state.labName.text = UIData.StrColorBisque + _info.Data.Name + iconInfo.RatingSuffix;
            state.labLv.text = _info.Level.ToString();
            state.labBattlePower.text = _info.BattlePoint.ToString();
            // At max exp the animation target is reached at once and the bar is pinned full,
            // replacing the fraction set earlier.
            if (_info.Level.IsMaxExp)
            {
                nowLv = targetLv;
                state.proExp.value = 1f;
                state.labExp.text = "经验值已满";
            }
            else
            {
                state.labExp.text = _info.Level.NowLevelExp + "/" + _info.Level.NowLevelMaxExp;
            }
            state.sprRatingFrame.atlas = UIData.GetUIAtlas(iconInfo.Frame.AtlasName);
            state.sprRatingFrame.spriteName = iconInfo.Frame.SpriteName;

            // Soul stone progress: at max rank the bar is shown full; otherwise an unlocked hero
            // counts toward its next rank and a locked hero toward its unlock cost.
            if (_info.Rank.IsMaxRank)
            {
                state.labChip.text = "已经进化至顶级";
                state.proChip.value = 1f;
            }
            else
            {
                if (_info.IsUnlocked)
                {
                    state.labChip.text = _info.NowSoulStone + "/" + _info.Rank.UpgradeTotalSoulStone;
                    state.proChip.value = ((float)_info.NowSoulStone / _info.Rank.UpgradeTotalSoulStone);
                }
                else
                {
                    state.labChip.text = _info.NowSoulStone + "/" + _info.Data.UnlockSoulStoneCost;
                    state.proChip.value = ((float)_info.NowSoulStone / _info.Data.UnlockSoulStoneCost);
                }
            }

            List<RuneStoneInfo> runeStones = _info.RuneStones;
            // Rune stones fill equipment slots in list order, so state.equIcons needs at least as
            // many entries as the hero has stones.
            for (int i = 0; i < runeStones.Count; i++)
            {
                //装备
                state.equIcons[i].SetInfo(runeStones[i]);
            }
            //英雄星级
            for (int i = 0; i < state.togRank.Length; i++)
            {
                state.togRank[i].value = false;
                if (i < (int)_info.Rank)
                {
                    state.togRank[i].value = true;
                }
            }
            //英雄属性
            attribute.labMore.text = info.GetAttributeString();
            attribute.labIntro.text = "“" + info.Data.Description + "”";
            //英雄天赋
            for (int i = 0; i < attribute.sprTalent.Length; i++)
            {
                attribute.button[i].info = _info.Talents[i];
                attribute.sprTalent[i].atlas = UIData.GetUIAtlas(_info.Talents[i].Data.Icon.AtlasName);
                attribute.sprTalent[i].spriteName = _info.Talents[i].Data.Icon.SpriteName;
                if (_info.Talents[i].Unlocked && _info.IsUnlocked)
                {
                    attribute.sprTalent[i].color = Color.white;
                    attribute.sprTalentLight[i].color = UIData.BisqueForLight;
                }
                else
                {
                    attribute.sprTalent[i].color = UIData.Gray;
                    attribute.sprTalentLight[i].color = Color.gray;
                }
            }

            //技能等级显示
            skill.labSkillPoint.text = Client.Hero.SkillPoint.NowValue + "/" + Client.Hero.SkillPoint.MaxValue;
            skill.labGold.text = Client.Me.Gold.Amount.ToString();
            if (Client.Hero.SkillPoint.IsRestoring)
            {
                skill.labSkillPointTime.text = CommonUtil.GetSimpleFormatTime(Client.Hero.SkillPoint.RestoreNextTime) + "后获得一点技能点数";
            }
            else
            {
                skill.labSkillPointTime.text = "技能点数已满";
            }

            // The buy button's active state is written only when it differs from the state wanted.
            if (Client.Hero.SkillPoint.IsShowBuyBtn)
            {
                if (!skill.goBuyPoint.activeSelf)
                {
                    skill.goBuyPoint.gameObject.SetActive(true);
                }
            }
            else if (skill.goBuyPoint.activeSelf)
            {
                skill.goBuyPoint.gameObject.SetActive(false);
            }

            // Each skill slot reads the hero's skill at the same index; a slot is usable only when
            // both the skill and the hero are unlocked.
            for (int i = 0; i < skill.skill.Length; i++)
            {
                skill.skill[i].sprIcon.atlas = UIData.GetUIAtlas(_info.Skills[i].Data.Icon.AtlasName);
                skill.skill[i].sprIcon.spriteName = _info.Skills[i].Data.Icon.SpriteName;
                skill.skill[i].labName.text = _info.Skills[i].Data.Name;
                skill.skill[i].infoButton.info = _info.Skills[i];
                if (_info.Skills[i].Unlocked && _info.IsUnlocked)
                {
                    skill.skill[i].sprIcon.color = Color.white;
                    skill.skill[i].sprFrame.color = UIData.CyanForLight;
                    skill.skill[i].labLv.text = "Lv." + _info.Skills[i].Level;
                    skill.skill[i].labCoin.text = _info.Skills[i].UpgradeGoldCost.ToString();
                    skill.skill[i].labLv.gameObject.SetActive(true);
                    // When skill upgrading is not yet available, the add button stays visible but
                    // the gold cost is hidden and CheckEnable is not called.
                    if (Client.Skill.GetUpgradeFunc().Unlocked)
                    {
                        skill.skill[i].labCoin.gameObject.SetActive(true);
                        skill.skill[i].butAdd.gameObject.SetActive(true);
                        skill.skill[i].butAdd.CheckEnable();
                    }
                    else
                    {
                        skill.skill[i].labCoin.gameObject.SetActive(false);
                        skill.skill[i].butAdd.gameObject.SetActive(true);
                    }
                    if (_info.MainSkill == i)
                    {
                        skill.skill[i].sprSelected.gameObject.SetActive(true);
                    }
                    else
                    {
                        skill.skill[i].sprSelected.gameObject.SetActive(false);
                    }
                    // The cost turns red when it is above the player's gold, compared against the
                    // gold amount cast to int.
                    if (_info.Skills[i].UpgradeGoldCost > (int)Client.Me.Gold.Amount)
                    {
                        skill.skill[i].labCoin.color = Color.red;
                    }
                    else
                    {
                        skill.skill[i].labCoin.color = UIData.ComBrown;
                    }
                }
                else
                {
                    skill.skill[i].sprIcon.color = UIData.GrayAlpha;
                    skill.skill[i].sprFrame.color = UIData.Gray;
                    // Slot 0 unlocks once the hero is summoned; later slots name the rating the
                    // hero must advance to.
                    skill.skill[i].labLv.text = (i == 0) ? "召唤该英雄后解锁" : "进阶到" + _info.Skills[i].UnlockRatingData.Name + "后解锁";
                    skill.skill[i].labCoin.gameObject.SetActive(false);
                    skill.skill[i].butAdd.gameObject.SetActive(false);
                    skill.skill[i].sprSelected.gameObject.SetActive(false);
                }
            }
            //组合技
            SetComboSkill();
            //天赋技能
            talent.SetData(info);
            //石化效果
            SetHeroUnlocked(_info.IsUnlocked);
        }

        /// <summary>
        /// Redraws only when navigation lands on the Character menu with no dialog open.
        /// </summary>
        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.Character && now.dialog == DialogType.None)
            {
                DataUpdate();
            }
        }

        /// <summary>
        /// Redraws the current hero through the same-hero path, so the changed values animate.
        /// </summary>
        public void DataUpdate()
        {
            SetInfo(info);
        }

        /// <summary>
        /// Passing false hides the effect without sound; SetInfo does this when it switches heroes.
        /// </summary>
        public void ShowHeroRatingUpEffect(bool _isShow = true)
        {
            if (_isShow)
                AudioController.Instance.SetAudio(AudioName.Audio_Ranking_Up, false, AudioState.Play);   //播放进阶升级的音效                         
            heroRatingUpEffect.gameObject.SetActive(_isShow);
        }

        /// <summary>
        /// Shows one rising tip per description line, then flashes the equipment slot named by each
        /// stone's Index.
        /// </summary>
        public void ShowEquipmentEffect(List<RuneStoneInfo> runeStones)
        {
            var textList = runeStones.Select(item => item.GetDescription("[FFFFFF]", "[FF5000]")).ToList();
            ShowValueUpTip(textList);

            if (runeStones != null && runeStones.Count > 0)
            {
                foreach (var item in runeStones)
                {
                    state.equIcons[item.Index].ShowEquiptEffect();
                }
            }
        }

        /// <summary>
        /// Each text is split on newlines and every non-empty line spawns its own tip; the index
        /// runs on across texts, so texts of two lines and one line give tips 0, 1 and 2.
        /// </summary>
        public void ShowValueUpTip(List<string> textList)
        {
            int index = 0;
            foreach (var text in textList)
            {
                var texts = text.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                if (texts != null)
                {
                    for (var i = 0; i < texts.Length; i++)
                    {
                        var tempObj = MainNGUIController.Instance.LoadMenuAsGameObject(state.posValueUpTip, ListItemName.ValueUpTipItem.ToString());
                        var valueUpTip = tempObj.GetComponent<ValueUpTipItem>();

                        valueUpTip.SetItemData(texts[i], index);
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// 改变英雄未解锁状态下界面
        /// </summary>
        private void SetHeroUnlocked(bool isUnlocked)
        {
            // Locked heroes lose the equipment slots, the next/previous buttons and the summon
            // button, and the rating-up button and upgrade tab are disabled.
            foreach (EquipmentIcon item in state.equIcons)
            {
                item.gameObject.SetActive(isUnlocked);
            }

            foreach (CharacterNextButton item in butNext)
            {
                item.gameObject.SetActive(isUnlocked);
            }

            state.butConjure.gameObject.SetActive(isUnlocked);
            state.butRatingUp.GetComponent<CommonButton>().IsEnable = isUnlocked;

            infoToggle.upLv.GetComponent<BoxCollider>().enabled = isUnlocked;

            // The lock over the talent tab is hidden only when the hero is unlocked and talent
            // upgrading is available.
            infoToggle.butLock.SetActive(isUnlocked && Client.Talent.GetUpgradeFunc().Unlocked ? false : true);

            goLock.SetActive(isUnlocked ? false : true);
            goUnlock.SetActive(isUnlocked ? true : false);

            if (!isUnlocked)
            {
                state.labLv.text = "--";
                state.labBattlePower.text = "--";
            }
        }

        /// <summary>
        /// 设置组合技信息
        /// </summary>
        private void SetComboSkill()
        {
            //组合技列表
            List<ComboSkillData> comboDatas = info.Data.GetComboSkillDatas();
            // Combo items work as a pool: items beyond the data count are hidden, and combos[0] is
            // cloned when there is more data than items, so the list needs at least one item.
            if (comboDatas.Count > 0)
            {
                introduction.goStory.SetActive(true);
                for (int j = 0; j < introduction.combos.Count; j++)
                {
                    if (j >= comboDatas.Count)
                    {
                        introduction.combos[j].gameObject.SetActive(false);
                    }
                }
                for (int i = 0; i < comboDatas.Count; i++)
                {
                    // A new clone is placed 115 units below the previous item, e.g. the third item
                    // sits at the second item's y minus 115.
                    if (i >= introduction.combos.Count)
                    {
                        ComboSkillItem itemObj = Instantiate(introduction.combos[0]);
                        introduction.combos.Add(itemObj);
                        itemObj.transform.SetParent(introduction.goStory.transform);
                        itemObj.transform.localScale = Vector3.one;
                        itemObj.transform.localPosition = new Vector3(0, introduction.combos[i - 1].transform.localPosition.y - 115);
                        itemObj.gameObject.SetActive(true);
                        itemObj.SetData(comboDatas[i]);
                    }
                    else
                    {
                        introduction.combos[i].gameObject.SetActive(true);
                        introduction.combos[i].SetData(comboDatas[i]);
                    }
                }
            }
            else
            {
                introduction.goStory.SetActive(false);
            }
            // Tells the table to lay out its children again after items were shown, hidden or
            // added.
            introduction.table.repositionNow = true;
        }

        public void HeroIntroButton()
        {
            TextDialog.Show(info.Data.Story);
        }

        /// <summary>
        /// 查看英雄评论
        /// </summary>
        public void ShowJudgement()
        {
            // Does nothing if no hero has been shown yet; the result comes back through a callback
            // that opens the comment dialog or a failure tip.
            if (info != null)
            {
                Client.Judge.GetJudge(info.Data.ID, (successed, hotJudgement, newJudgement) =>
                {
                    if (successed)
                    {
                        HeroJudgeDialog.Show(hotJudgement, newJudgement);
                    }
                    else
                    {
                        DialogRootController.instance.ShowTipDialog("获取评论失败请重新尝试");
                    }
                });
            }
        }
    }
}
