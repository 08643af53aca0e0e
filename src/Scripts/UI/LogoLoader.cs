/*
 * On start, loads the prefab at Path through UResources and instantiates it as a child of this
 * object. It keeps the child's local placement rather than its world placement.
 */
using UnityEngine;
using XLua;
using XPlugin.Update;

namespace UI
{
    public class LogoLoader : MonoBehaviour
    {
        public string Path;

        void Start()
        {
            GameObject gameObject = UResources.Load<GameObject>(Path);
            GameObject go = (GameObject)GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform, false);
            //由于加载出来的LOGO可能已经带了需要调整的位置，角度，缩放参数，所以再此消除它们
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
    }
}
