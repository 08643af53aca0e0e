/*
 * Holds a single label and replaces its text with each string passed to ShowInfo.
 */
using UnityEngine;

namespace UI
{
    public class ShowRankItemInfo : MonoBehaviour 
    {
        public UILabel infoLabel;

        void Start()
        {
        }

        void Update()
        {
        }

        public void ShowInfo(string info)
        {
            infoLabel.text = info;
        }
    }
}
