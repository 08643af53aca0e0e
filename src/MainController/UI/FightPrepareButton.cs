/*
 * Keeps the fight-prepare button disabled from the start and answers any click with a not-yet-open
 * tip.
 */
using UnityEngine;

namespace UI
{
    public class FightPrepareButton : MonoBehaviour
    {
        public CommonButton button;

        void Start()
        {
            //副本组队功能未开发,暂时屏蔽
            button.IsEnable = false;
        }

        void OnClick()
        {
            DialogRootController.instance.ShowTipDialog("该功能暂未开放");
        }
    }
}
