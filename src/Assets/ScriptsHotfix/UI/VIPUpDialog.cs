/*
 * On enable, shows the player's VIP level and splits the description of VIP entry
 * UIInfo.ShowVIPIndex at newlines. It adds one VIPInfoItem row per line, skipping the first line.
 * The rows are destroyed again on disable, so each opening rebuilds the list.
 */
using System;
using GameClient;
using UnityEngine;

namespace UI
{
    public class VIPUpDialog : MonoBehaviour
    {
        public ListItemName item;
        public UITable table;
        public UIProgressBar bar;
        public UILabel labNowLv;

        void OnEnable()
        {
            
            labNowLv.text = Client.Me.VIPLevel.Level.ToString();
            var context = Client.VIP.VIPList[UIInfo.ShowVIPIndex].Description;

            var contextArray = context.Split('\n');

            for(int i = 1;i<contextArray.Length;++i)
            {
                AddItem(i + 1, contextArray[i]);
            }
            // Asks the table to lay out the newly parented rows.
            table.repositionNow = true;
            bar.value = 0;
        }

        void AddItem(int index, string context)
        {
            var obj = MainNGUIController.Instance.LoadMenuAsObject(item.ToString(), ListItemName.None);
            var go = GameObject.Instantiate(obj) as GameObject;
            var comp = go.GetComponent<VIPInfoItem>();
            comp.SetInfo(index, context);

            // Setting transform.parent keeps the world scale, so localScale is reset to one
            // afterwards.
            go.transform.parent = table.transform;
            go.transform.localScale = Vector3.one;
        }

        void ClearTable()
        {
            foreach (Transform t in table.transform)
            {
                // Destroy is deferred to the end of the frame, so the children can be removed
                // while the loop is still iterating them.
                Destroy(t.gameObject);
            }
        }

        void OnDisable()
        {
            ClearTable();
        }

    }
}
