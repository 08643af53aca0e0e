/*
 * Career tab on the fight prepare board. SetData writes the career name into every label, and a
 * click asks FightPrepareBoard.instance to list heroes of that career or shows a tip for the
 * mercenary tag.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class FightPrepareTagButton : MonoBehaviour
    {
        public FightPrepareTagType tagType;
        public GameObject selected;
        public UILabel[] labName;
        private CareerData data;
        public UIToggle togHeroType;

        public void SetData(CareerData _data)
        {
            data = _data;
            if (data != null)
            {
                foreach (UILabel lab in labName)
                {
                    lab.text = data.Name;
                }
            }
        }

        void OnEnable()
        {
            // Only the All tag starts checked on each enable.
            togHeroType.Set(tagType == FightPrepareTagType.All);
        }

        void OnClick()
        {
            if (tagType == FightPrepareTagType.Merrcenary)
            {
                DialogRootController.instance.ShowTipDialog("功能尚未开放");
            }
            else
            {
                FightPrepareBoard.instance.SetHeroListData(data);
            }
        }
    }
}
