/*
 * Declares serializable, logic-free containers that group NGUI widget references for one product
 * panel, its vertical top item list, two branch items and four acquisition places. The script that
 * owns these objects fills and reads the fields.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    /// <summary>   用于显示当前商品（从TopItems中同步而来）   </summary>
    [System.Serializable]
    public class UIRuneStoneProduct
    {
        public int index;       // 对于 originItems的Index值
        public GameObject goProduct;
        public UIWidget activeProduct;
        public SpringPosition tweProduct;
        public TweenAlpha tweAlpha;
        public UILabel labName;
        public UILabel labButtonText;
        public UILabel labCostText;
        public UISprite sprItemIcon;
        public UISprite sprItemFrame;
        public UISprite sprLine;
        public UISprite sprArrowS;      // 短箭头
        public UISprite sprArrowL;      // 长箭头
        public UISprite sprLine0;

        public CommonItemIcon itemIcon;

        public UIScrollView topScrollView;
        public UIProgressBar topBar;
        /// <summary>
        /// The 1 is only the initial capacity, so the list still grows as more top items are added.
        /// </summary>
        public List<TopItemButton> topItems = new List<TopItemButton>(1); // 垂直排列的，第一个是 符文之石

        public UIEffect_Equip equipEffect;
        /// <summary>
        /// The array length is fixed at two, so any index above 1 throws IndexOutOfRangeException.
        /// </summary>
        public BranchItem[] branchItem = new BranchItem[2];
        /// <summary>
        /// The array length is fixed at four, so at most four acquisition places fit here.
        /// </summary>
        public GetPlace[] getPlace = new GetPlace[4];


        public GameObject goNeedItems;
        public GameObject goGetPlace;

        public UILabel labNoPlaceTip;
    }

    [System.Serializable]
    public class TopItem
    {
        public GameObject goActive;
        public CommonItemIcon itemIcon;
        public UIToggle togIcon;
        public GameClient.ItemData data;
    }


    [System.Serializable]
    public class BranchItem
    {
        public GameObject goActive;
        public CommonItemIcon itemIcon;
        public GameClient.ItemData data;
        public UILabel labNowAcount;
    }

    [System.Serializable]
    public class GetPlace
    {
        public GameObject goActive;
        public UISprite sprIcon;
        public UILabel labSection;      // 章节级数
        public UILabel labLevelName;    // 名称
        public GetPlaceButton button;   // 获取途径的按键
    }


}
