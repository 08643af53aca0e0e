/*
 * Shows a full-screen ad dialog under the tip root, fills its texture with an image from streaming
 * assets, and opens a store link when asked. Show creates the dialog from a prefab for each
 * AdDialog tip entry whose first item slot is empty, stores it in that slot, and then asks the tip
 * root to show the AdDialog tip. CloseDialog closes the tip, empties those slots and destroys the
 * object, so the next Show builds a fresh instance.
 */
using System.Collections;
using XPlugin.Update;

namespace UI
{
    public class AdDialog : UnityEngine.MonoBehaviour
    {
        public UITexture uiTexture;
        private string imgName;
        private string url;

        void Start()
        {
            imgName = "Ad.jpg";
            url = "https://itunes.apple.com/zh/app/idAPP_ID";
            // imgName must be set before the coroutine starts, because LoadImageAsyn builds its
            // path from it.
            StartCoroutine(LoadImageAsyn());
        }

        public static void Show()
        {
            foreach (var element in TipRootController.instance.tips)
            {
                // Only entries with an empty first slot get a new instance, so calling Show while
                // the dialog is open does not create a duplicate.
                if (element.type == TipType.AdDialog && element.items[0] == null)
                {
                    var obj = UResources.Load<UnityEngine.GameObject>("update/ngui/AdDialog");
                    var dlg = UnityEngine.Object.Instantiate(obj) as UnityEngine.GameObject;
                    dlg.name = obj.name;

                    // After parenting, scale, position and rotation are reset so the dialog sits
                    // at the tip root's origin at unit scale.
                    dlg.transform.parent = TipRootController.instance.transform;
                    dlg.transform.localScale = UnityEngine.Vector3.one;
                    dlg.transform.localPosition = UnityEngine.Vector3.zero;
                    dlg.transform.localRotation = UnityEngine.Quaternion.identity;

                    UIWidget view = dlg.GetComponent<UIWidget>();
                    if (view == null)
                    {
                        view = dlg.AddComponent<UIWidget>();
                    }
                    view.SetDimensions(1920, 1080);

                    // A filled slot marks the dialog as open; CloseDialog empties it again.
                    element.items[0] = dlg;
                }
            }
            TipRootController.instance.ShowTip(TipType.AdDialog, true);
        }


        private IEnumerator LoadImageAsyn()
        {
            UnityEngine.WWW www = new UnityEngine.WWW("file:///" + UnityEngine.Application.streamingAssetsPath + "/" + imgName);
            yield return www;
            // If loading fails or gives no texture, the UITexture keeps the texture it already
            // had.
            if (www.error == null && www.texture != null)
            {
                this.uiTexture.mainTexture = www.texture;
            }

        }

        public void OpenUrl()
        {
            UnityEngine.Application.OpenURL(url);
        }

        public void CloseDialog()
        {
            TipRootController.instance.CloseTip(TipType.AdDialog);
            foreach (var element in TipRootController.instance.tips)
            {
                if (element.type == TipType.AdDialog)
                {
                    // Emptying the slot lets the next Show create the dialog again.
                    element.items[0] = null;
                }
            }
            UnityEngine.Object.DestroyImmediate(this.gameObject);
        }

    }

}
