/*
 * Switches a screen into and out of a share layout. When sharing is supported, StartShare turns on
 * the goOpenInShare objects and turns off the goHideInShare objects, the share button and the tip
 * root, then opens the Share dialog. The OnBack handler restores the normal layout when navigation
 * leaves the Share dialog; Awake subscribes it and OnDestroy removes it.
 */
using UnityEngine;

namespace UI
{
    public class ShareObjectSwitch : MonoBehaviour
    {
        public GameObject[] goOpenInShare;
        public GameObject[] goHideInShare;
        public CommonButton btnShare;

        void Awake()
        {
            btnShare.gameObject.SetActive(XPlugin.Share.ShareManager.IsSupportShare());
            MainNGUIController.Instance.OnBack += OnBack;
        }

        void OnDestroy()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        public void StartShare()
        {
            if (!XPlugin.Share.ShareManager.IsSupportShare())
                return;

            SwitchObjects(true);
            DialogRootController.instance.ShowDialog(DialogType.Share, false);
        }

        void OnBack(MainNGUIType last, MainNGUIType now)
        {
            // Only a back step whose previous dialog was Share restores the layout. Any other
            // navigation leaves the screen as it is.
            if (XPlugin.Share.ShareManager.IsSupportShare() && last.dialog == DialogType.Share)
            {
                SwitchObjects(false);
            }
        }

        void SwitchObjects(bool isStartShare)
        {
            foreach (GameObject go in goOpenInShare)
            {
                if (go != null)
                    go.SetActive(isStartShare);
            }

            foreach (GameObject go in goHideInShare)
            {
                if (go != null)
                    go.SetActive(!isStartShare);
            }

            btnShare.gameObject.SetActive(!isStartShare);

            TipRootController.instance.gameObject.SetActive(!isStartShare);

        }
    }
}
