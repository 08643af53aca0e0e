/*
 * Creates a GameObject on Awake from the resource named by yname through
 * GameObjectUtility.LoadAndIns, parents it to this object, and resets it to unit scale at the
 * local origin.
 */
using UnityEngine;
using XLua;
using Game;
namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class HelpCircleShow:MonoBehaviour
    {
        public YuanName yname;

        void Awake()
        {
            GameObject g = GameObjectUtility.LoadAndIns(yname.ToString(),Vector3.zero,Quaternion.identity);
            g.transform.parent = this.transform;
            g.transform.localScale = new Vector3(1, 1, 1);
            g.transform.localPosition = Vector3.zero;
        }
    }
}
