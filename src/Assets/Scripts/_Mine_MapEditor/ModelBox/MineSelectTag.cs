/*
 * Implements grouped, radio-style tabs for the mine pages. A static map from group name to tag
 * index to tag tracks every initialised tag, and selecting one tag deselects the others in its
 * group. Init registers a tag and sets its initial look. A click, allowed only while the page
 * controller is not tweening alpha, sets IsSelected; this updates the group, writes both page
 * groups' selected indexes into MineBoard, and refreshes the page. OnDisable unregisters the tag,
 * and OnDestroy drops a group that has become empty.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;
namespace UI
{
    public class MineSelectTag : MonoBehaviour
    {
        /// <summary>
        /// 组所有标签列表
        /// </summary>
        private static Dictionary<string,Dictionary<int,MineSelectTag>> SelectListGroup=new Dictionary<string, Dictionary<int, MineSelectTag>>();
        /// <summary>
        /// The key into SelectListGroup; it must be set before Init, SelectList, OnDisable or
        /// OnDestroy, because Dictionary lookups throw on a null key.
        /// </summary>
        public string mTagGroup { get; set; } //当前标签所属Group
        public bool IsOn;//初始化的时候是否选中
        public UnityEngine.GameObject Select;//选中时的GameObject
        /// <summary>
        /// 组所有标签列表
        /// </summary>
        public Dictionary<int, MineSelectTag> SelectList
        {
            // Creates and registers an empty group on first access, so even OnDisable of a tag
            // that was never initialised adds a group entry.
            get
            {
                Dictionary<int,MineSelectTag> selectList=null;
                SelectListGroup.TryGetValue(mTagGroup,out selectList);
                if (selectList==null)
                {
                    selectList=new Dictionary<int, MineSelectTag>();
                    SelectListGroup.Add(mTagGroup,selectList);
                }
                return selectList;
            }
        }

        /// <summary>
        /// The key within the group; Init adds it with Dictionary.Add, so a second tag with the
        /// same index in one group throws during its Init.
        /// </summary>
        public int tagIndex;

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            // Only a change to true triggers SetThisActive; setting it to false just clears the
            // flag without touching Select or the other tags.
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    if (isSelected)
                        SetThisActive();
                }
            }
        }

        public bool IsUnlock
        {
            get
            {
                // False while the page controller's alpha tween runs, during which clicks, look
                // changes and selection side effects are ignored.
                return MinePageController.Ins.IsTweenAlphaActive ? false : true;
            }
        }

        /// <summary>
        /// Because the tag is unregistered on disable, a re-enabled tag must call Init again to
        /// rejoin its group.
        /// </summary>
        void OnDisable()
        {
            SelectList.Remove(tagIndex);
        }

        /// <summary>
        /// Removes the group only when it is empty; since OnDisable runs before this, the last tag
        /// of a group cleans the group up.
        /// </summary>
        void OnDestroy()
        {
            Dictionary<int, MineSelectTag> selectList = null;
            SelectListGroup.TryGetValue(mTagGroup,out selectList);
            if (selectList!=null && selectList.Count==0)
            {
                SelectListGroup.Remove(mTagGroup);
            }
        }

        void OnClick()
        {
            if (IsUnlock == false)
                return;

            IsSelected = true;
        }

        /// <summary>
        /// Sets isSelected and Select through ShowSelectTag rather than IsSelected, so no
        /// SelectItem runs during setup; if IsUnlock is false, the final check still syncs Select
        /// to the existing flag.
        /// </summary>
        public void Init(bool isOn)
        {
            SelectList.Add(tagIndex, this);

            ShowSelectTag(isOn);

            if (IsSelected != Select.activeSelf)
                Select.SetActive(IsSelected);
        }

        public void SetThisActive()
        {
            // Turns on the Select object only for this tag, clears isSelected on the rest of the
            // group, and then applies the selection.
            using (Dictionary<int, MineSelectTag>.ValueCollection.Enumerator enumerator = SelectList.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MineSelectTag current = enumerator.Current;
                    current.ShowSelectTag(current == this);
                }
            }
            SelectItem();
        }

        protected void ShowSelectTag(bool isSelect)
        {
            if (IsUnlock == false)
                return;

            // Writes the backing field rather than IsSelected, so group updates never recurse into
            // SetThisActive.
            this.isSelected = isSelect;
            Select.SetActive(isSelect);
        }

        protected virtual void SelectItem()
        {
            if (IsUnlock == false)
                return;

            if (null != MinePageController.Ins)
            {
                // Both page groups are read after this group has been updated, so the clicked
                // group reports its new index.
                MineBoard.NowPage0 = GetSelectIndex(MinePageController.gMinePage0);
                MineBoard.NowPage1 = GetSelectIndex(MinePageController.gMinePage1);
                MinePageController.Ins.ShowInfo();
            }
        }

        /// <summary>
        /// 获取选中的tab对应的index
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static int GetSelectIndex(string groupName)
        {
            Dictionary<int, MineSelectTag> selectList = null;
            SelectListGroup.TryGetValue(groupName,out selectList);
            if (selectList == null)
            {
                return -1;
            }
            int tagIndex = -1;
            // Scans indexes from MinePageMin to MinePageMax inclusive and returns the first
            // selected tag's index; tags outside that range are never found, and -1 means there is
            // no group or no selection.
            for (int i = Client.Mine.MinePageMin; i <= Client.Mine.MinePageMax; i++)
            {
                MineSelectTag selectTag;
                selectList.TryGetValue(i,out selectTag);

                if (null != selectTag && selectTag.IsSelected)
                {
                    tagIndex = selectTag.tagIndex;
                    break;
                }
            }
            return tagIndex;
        }

        /// <summary>
        /// 获取选中的tab
        /// </summary>
        /// <param name="groupName">Group名</param>
        /// <param name="tagIndex">这个Group下的tab的索引</param>
        /// <returns></returns>
        public static MineSelectTag GetTagIndex(string groupName,int tagIndex)
        {
            // Out-of-range indexes return null before any lookup.
            if (tagIndex < Client.Mine.MinePageMin || tagIndex > Client.Mine.MinePageMax)
            {
                return null;
            }
            Dictionary<int, MineSelectTag> selectList = null;
            MineSelectTag selectTag = null;
            SelectListGroup.TryGetValue(groupName,out selectList);
            if (selectList != null)
            {
                selectList.TryGetValue(tagIndex, out selectTag);
            }
            return selectTag;
        }
    }
}
