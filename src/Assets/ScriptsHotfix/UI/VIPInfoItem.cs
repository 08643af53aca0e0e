/*
 * Fills one row of the VIP benefits list: odd indexes show the background and even indexes hide
 * it, giving alternating stripes.
 */
using UI;
using UnityEngine;

namespace UI
{
    public class VIPInfoItem : MonoBehaviour
    {
        public UILabel labInfo;
        public GameObject goBackGround;

        public void SetInfo(int index, string info)
        {
            // VIPUpDialog starts at index 2, so its first row has no background and its second row
            // has one.
            if (index % 2 == 0)
            {
                goBackGround.SetActive(false);
            }
            else
            {
                goBackGround.SetActive(true);
            }

            labInfo.text = info;
        }

    }
}
