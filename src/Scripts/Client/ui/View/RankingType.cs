/*
 * Ranking tabs act as a radio group through the static typeList, which every live tab joins in
 * Awake and leaves in OnDestroy. Selecting a tab deselects the tabs of other types and shows its
 * own selected sprite. When its type differs from UIInfo.ShowUIRankingType, it also stores its
 * type there and asks RankingBoard to load that ranking.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class RankingType : MonoBehaviour
    {

        public UIRankingType type;//type
        public UISprite sprSelected; //已选中状态
        public UIWidget disActive;//未选中状态
        /// <summary>
        /// Shared by all RankingType instances, so every tab on screen can reach the others.
        /// </summary>
        public static List<RankingType> typeList = new List<RankingType>();

        private bool isSelected;// 是否是选中状态

        #region 外部访问

        public bool IsSelected
        {
            set {
                if(value)
                {
                    foreach (RankingType temp in typeList)
                    {
                        if(temp.type!=type)
                        {
                            temp.IsSelected = false;
                        }
                    }
                    sprSelected.alpha = 1f;
                    disActive.alpha = 0f;
                    // The board is reloaded only on a change, so OnEnable on the tab already
                    // chosen just restyles the tabs.
                    if(UIInfo.ShowUIRankingType!=type)
                    {
                        UIInfo.ShowUIRankingType = type;
                        RankingBoard.instance.SetRankingData(type);
                    }          

                }else
                {
                    sprSelected.alpha = 0f;
                    disActive.alpha = 1f;
                }
            }
            get {
                return isSelected;
            }
        }
        #endregion
        #region 按钮事件        
        void Awake()
        {
            typeList.Add(this);
        }
        void OnDestroy()
        {
            typeList.Remove(this);
        }
        void OnEnable()
        {
            // Each tab restyles itself from the shared UIInfo value whenever it is enabled.
            IsSelected = UIInfo.ShowUIRankingType == type;
        }
        void OnClick()
        {
            IsSelected = true;
        }
        #endregion     
    }

}
