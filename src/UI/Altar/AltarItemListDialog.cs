/*
 * Shows an altar's item pool grouped by item type, with a labelled split line above each group.
 * Show stores the groups in the static DataList and opens the dialog. SetData runs only when the
 * intro effect's onDone fires; the handler is added in OnEnable and removed in OnDisable, so
 * reopening never stacks handlers.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;

namespace UI
{
    public class AltarItemListDialog : MonoBehaviour
    {
        public AdvenceListContent content;
        public UIEffectDialog effect;
        public static List<List<ItemData>> DataList = new List<List<ItemData>>();
        public static void Show(List<List<ItemData>> dataList)
        {
            DataList = dataList;
            DialogRootController.instance.ShowDialog(DialogType.AltarItemList);
        }
       
        void OnEnable()
        {
            effect.onDone += SetData;
            
        }

        void OnDisable()
        {
            effect.onDone -= SetData;
        }

        void SetData()
        {
            List<object> list = new List<object>();
            
            for (int i = 0; i < DataList.Count; i++)
            {
                // Groups beyond the available split lines get no header.
                if (i< content.splitLines.Length)
                {
                    // The header text comes from the group's first item's type, so each group
                    // needs at least one item.
                    content.splitLines[i].data = DataList[i][0].ItemType.ToName();
                    if (i > 0)
                    {
                        // y = -(cells placed so far × cellHeight / rowCount) - i × header height +
                        // cellHeight/2 - header height/2. With cellHeight 100, rowCount 5, header
                        // height 40, i = 1 and 10 entries placed: -200 - 40 + 50 - 20 = -210.
                        content.splitLines[i].pos.Set(content.splitLines[i].pos.x,
                            -(content.cellHeight*list.Count / content.rowCount) - content.splitLines[i].height * i
                            + content.cellHeight / 2 - content.splitLines[i].height / 2
                            ,0);
                    }
                }
                
                foreach (var item in DataList[i])
                {
                    list.Add(item);
                }
                // Every group except the last is padded with nulls to a full row, so the next
                // group starts on a new row. For example, 7 items with rowCount 5 get 3 nulls.
                if (i != DataList.Count - 1 &&
                    DataList[i].Count % content.rowCount != 0)
                {
                    int count = content.rowCount - DataList[i].Count % content.rowCount;
                    for (int j = 0; j < count; j++)
                    {
                        list.Add(null);
                    }
                }
            }
            content.setData(list);
        }
    }
}
