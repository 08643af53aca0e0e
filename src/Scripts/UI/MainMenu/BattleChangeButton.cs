/*
 * A toggle button that switches between two child objects. While it is on, it shows a red dot
 * driven by four notification marks: hero, altar, task and daily task. The value setter does the
 * work. On enable the value is chosen from the current menu, a click flips it, and disabling the
 * component removes all four handlers. The static instance points at the most recently awakened
 * button.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class BattleChangeButton : MonoBehaviour
    {
        public static BattleChangeButton instance;

        public UISprite redPoint;

        public GameObject goActivate;
        public GameObject goDeactivate;

        /// <summary>
        /// Every assignment reruns SetValue, even when the value does not change.
        /// </summary>
        public bool value
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                SetValue(isActive);
            }
        }

        public bool lastState = true;

        private bool isActive = true;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // Adventure and Arena turn it on and ArenaStore turns it off. Any other menu keeps the
            // previous value without reapplying it.
            switch (MainNGUIController.Instance.CurrentMenuType)
            {
                case MenuType.Adventure:
                case MenuType.Arena:
                    value = true;
                    break;
                case MenuType.ArenaStore:
                    value = false;
                    break;
            }

        }

        void OnDisable()
        {
            // In C#, removing a handler that is not attached does nothing, so this step is
            // harmless when the value was already off.
            GameClient.Client.Hero.NotifyMark.OnChange -= IsRedPointShow;
            GameClient.Client.Altar.NotifyMark.OnChange -= IsRedPointShow;
            GameClient.Client.Task.TaskNotifyMark.OnChange -= IsRedPointShow;
            GameClient.Client.Task.DailyTaskNotifyMark.OnChange -= IsRedPointShow;
        }

        public void IsRedPointShow(bool _isShow)
        {
            redPoint.gameObject.SetActive(_isShow);
        }

        void OnClick()
        {
            value = !value;
        }

        void SetValue(bool _value)
        {
            goActivate.SetActive(_value);
            goDeactivate.SetActive(!_value);
            // Setting alpha to 0 hides the dot while the value is off, even if an earlier
            // notification left its object active.
            redPoint.alpha = _value ? 1 : 0;
            if (_value)
            {
                GameClient.Client.Hero.NotifyMark.OnChange += IsRedPointShow;
                GameClient.Client.Altar.NotifyMark.OnChange += IsRedPointShow;
                GameClient.Client.Task.TaskNotifyMark.OnChange += IsRedPointShow;
                GameClient.Client.Task.DailyTaskNotifyMark.OnChange += IsRedPointShow;
            }
            else
            {
                GameClient.Client.Hero.NotifyMark.OnChange -= IsRedPointShow;
                GameClient.Client.Altar.NotifyMark.OnChange -= IsRedPointShow;
                GameClient.Client.Task.TaskNotifyMark.OnChange -= IsRedPointShow;
                GameClient.Client.Task.DailyTaskNotifyMark.OnChange -= IsRedPointShow;
            }
        }
    }
}
