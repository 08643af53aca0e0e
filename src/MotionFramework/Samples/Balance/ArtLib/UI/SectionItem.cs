/*
 * Binds a ChapterData to a list row and, on click, makes that chapter current on the adventure
 * board.
 */
using GameClient;

namespace UI
{
    /// <summary>
    /// 冒险界面章节列表项：显示章节名，点击切换到该章节的关卡
    /// </summary>
    public class SectionItem : BaseListItem
    {
        public UILabel labName;

        private ChapterData data;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            data = obj as ChapterData;
            RefreshData();
        }

        public override void RefreshData()
        {
            labName.text = data.Name;
        }

        private void OnClick()
        {
            // NowSection is set first, so the board already holds the new index when
            // SetSectionData runs.
            AdventureBoard.instance.NowSection = data.Index;
            AdventureBoard.instance.SetSectionData(data);
        }
    }
}
