using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 属性组件
    /// </summary>
    [System.Serializable]
    public class UIRuneStoneInfo
    {
        /// <summary>
        /// 详细信息
        /// </summary>
        public GameObject goInfo;

        /// <summary>
        /// 显示信息的TWEEN
        /// </summary>
        public SpringPosition tweInfo;

        /// <summary>
        /// IsEnable is read by InfoButton to ignore clicks.
        /// </summary>
        public UILightCommon button;

        /// <summary>
        /// UI按钮
        /// </summary>
        public UILabel labButtonText;

        /// <summary>
        /// 图标
        /// </summary>
        public UISprite sprIcon;
        /// <summary>
        /// 边框
        /// </summary>
        public UISprite sprFrame;
        /// <summary>
        /// 图标底灰盒
        /// </summary>
        public GameObject goLight;
        /// <summary>
        /// 名字
        /// </summary>
        public UILabel labName;

        /// <summary>
        /// 数量
        /// </summary>
        public UILabel labAmount;

        /// <summary>
        /// 属性信息
        /// </summary>
        public UILabel labIntro;

        /// <summary>
        /// 物品故事
        /// </summary>
        public UILabel labStory;

        /// <summary>
        /// 装备前置条件
        /// </summary>
        public UILabel labPremise;

        /// <summary>
        /// Null when a plain item without rune stone info is shown.
        /// </summary>
        public RuneStoneInfo info = null;

        /// <summary>
        /// Set by SetInfoData, falling back to info.Data when no item is passed.
        /// </summary>
        public ItemData data = null;
    }
    /// <summary>
    /// 物品获取途径框
    /// </summary>
    [System.Serializable]
    public class GetPlaceItem
    {
        /// <summary>
        /// Hidden for slots beyond the item's drop places.
        /// </summary>
        public GameObject goActive;

        public UISprite sprIcon;

        public UILabel labSection;

        public UILabel labLevelName;

        public GetPlaceButton button;
    }
    /// <summary>
    /// 合成组件
    /// </summary>
    [System.Serializable]
    public class UIRuneStoneProduct
    {
        /// <summary>
        /// 根对象
        /// </summary>
        public GameObject goProduct;

        /// <summary>
        /// 显示信息的TWEEN
        /// </summary>
        public SpringPosition tweProduct;

        /// <summary>
        /// UI按钮
        /// </summary>
        public UILabel labButtonText;

        /// <summary>
        /// 道具名称
        /// </summary>
        public UILabel labName;

        /// <summary>
        /// 合成材料列表的表格滑块
        /// </summary>
        public UIScrollView topScrollView;

        /// <summary>
        /// 合成材料列表的表格
        /// </summary>
        public UITable talbeItem;

        /// <summary>
        /// 合成材料列表
        /// </summary>
        public List<TopItemButton> topItems;

        /// <summary>
        /// 合成材料条
        /// </summary>
        public UIScrollBar topBar;

        /// <summary>
        /// 合成材料下一级目录物品框的显示列表
        /// </summary>
        public UITable table;

        /// <summary>
        /// 道具的名字
        /// </summary>
        public UILabel labItemName;

        /// <summary>
        /// 该道具可以装备的英雄名字的列表
        /// </summary>
        public UITable talbeHero;

        /// <summary>
        /// 该道具下一级目录物品框的显示列表
        /// </summary>
        public BranchItem[] branchItem;

        /// <summary>
        /// 需要的物品
        /// </summary>
        public GameObject goNeedItems;

        /// <summary>
        /// 合成线
        /// </summary>
        public UITexture sprLine;

        /// <summary>
        /// 下级物品框合成线
        /// </summary>
        public UITexture sprLine0;
        /// <summary>
        /// 合成线小箭头
        /// </summary>
        public UITexture sprArrowS;

        /// <summary>
        /// 合成线大箭头
        /// </summary>
        public UITexture sprArrowL;
        /// <summary>
        /// 左侧图标
        /// </summary>
        public UISprite sprItemIcon;
        /// <summary>
        /// 左侧图标边框
        /// </summary>
        public UISprite sprItemFrame;
        /// <summary>
        /// 花费
        /// </summary>
        public UILabel labCostText;

        /// <summary>
        /// 物品获得途径
        /// </summary>
        public GameObject goGetPlace;

        #region 物品获得途径
        /// <summary>
        /// 图标
        /// </summary>
        public UITexture sprItem;
        /// <summary>
        /// 边框
        /// </summary>
        public UITexture sprIcon;
        /// <summary>
        /// 物品获取途径框的显示列表
        /// </summary>
        public GetPlaceItem[] getPlace;
        /// <summary>
        /// 暂时无法获得道具的提示语句
        /// </summary>
        public UILabel labNoPlaceTip;
        #endregion

        /// <summary>
        /// 合成特效
        /// </summary>
        public UIPlayTween equipEffect;
        /// <summary>
        /// 合成时透明度的改变
        /// </summary>
        public TweenAlpha tweAlpha;

        /// <summary>
        /// This class is serializable, so its fields are filled from the Inspector.
        /// </summary>
        public CampaignType campaignType;

        public ItemData onlyDate;

        /// <summary>
        /// Alpha 0 hides the fusion panel in the info-only layout. Alpha 1 shows it.
        /// </summary>
        public UIWidget activeProduct;
        public ItemIcon itemIcon;

        /// <summary>
        /// Depth of the level currently shown in topItems. Level 0 is the stone itself.
        /// </summary>
        public int index = 0;
    }
}
