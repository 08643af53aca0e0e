/*
 * On start, marks an active LoadingBar as loaded so its Update runs the quick finishing climb.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class EndLoading : MonoBehaviour
    {
        void Start()
        {
            if (LoadingBar.instance != null && LoadingBar.instance.gameObject.activeSelf)
            {
                LoadingBar.instance.IsLoaded = true;
            }
        }
    }
}
