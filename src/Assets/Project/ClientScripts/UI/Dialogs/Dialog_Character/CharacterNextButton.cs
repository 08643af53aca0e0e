/*
 * Steps the character board to the previous or next hero in UIInfo.ShowHeroDataList. It wraps
 * around both ends and skips entries whose MyInfo is null. The search stops once it returns to the
 * starting index, and the board then redraws the starting hero. Example: with 4 entries, stepping
 * left from index 0 tries 3, then 2, and so on.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{

    /// <summary>
    /// 英雄按钮
    /// </summary>
    public class CharacterNextButton : MonoBehaviour
    {
        public NextType direction;

        private void OnClick()
        {
            List<HeroData> datas = UIInfo.ShowHeroDataList;
            // The start is found by the current hero's data, so that data must be in the list; the
            // loops below stop when they come back to this index.
            int index = datas.IndexOf(UIInfo.ShowHeroInfo.Data);
            int last = index;

            if (direction == NextType.left)
            {
                do
                {
                    // Wraps from the first entry to the last; the loop continues past heroes whose
                    // MyInfo is null.
                    last = (last == 0) ? datas.Count - 1 : last - 1;
                    if (last == index)
                    {
                        break;
                    }
                } while (datas[last].MyInfo == null);

            }
            else if (direction == NextType.right)
            {
                do
                {
                    // Wraps from the last entry to the first; if every other entry is null, the
                    // search ends back on the current hero.
                    last = (last == datas.Count - 1) ? 0 : last + 1;
                    if (last == index)
                    {
                        break;
                    }
                } while (datas[last].MyInfo == null);
            }
            index = last;
            CharacterBoard.instance.SetInfo(datas[index].MyInfo);
        }
    }
}
