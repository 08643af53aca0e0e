/*
 * Reuses child GameObjects as list items under an NGUI root. A caller first gathers the existing
 * non-template children with GetCanUseItemList. It then takes one per entry with GetNewItemObj,
 * which pops the front of that list or, once the list is empty, instantiates the prefab under the
 * root. Finally, UnActiveUnuseItem hides whatever is left in the list. Children whose name
 * contains "template_", in any case, are skipped and deactivated while gathering.
 */
using System.Collections.Generic;
using UnityEngine;
namespace UI
{

    public class UITools
    {

        /// <summary>
        /// 取得一个新的列表项目，有canUseList就从里面拿
        /// 没的话复制prefab
        /// </summary>
        /// <param name="canUseList"></param>
        /// <param name="root"></param>
        /// <param name="prefab"></param>
        /// <returns></returns>
        public static GameObject GetNewItemObj(List<GameObject> canUseList, GameObject root, GameObject prefab)
        {
            GameObject go = null;
            // Example: with two pooled children and three entries, the first two calls reuse them
            // in child order and the third adds a new child; every returned object is activated.
            if (canUseList.Count > 0)
            {
                go = canUseList[0];
                canUseList.RemoveAt(0);
            }
            else {
                go = NGUITools.AddChild(root, prefab);
            }
            NGUITools.SetActiveSelf(go, true);
            return go;
        }

        public static T GetNewItemObj<T>(List<T> canUseList, GameObject root, GameObject prefab) where T:Component
        {
            T go = null;
            if (canUseList.Count > 0)
            {
                go = canUseList[0];
                canUseList.RemoveAt(0);
            }
            else
            {
                go = NGUITools.AddChild(root, prefab).GetComponent<T>();
            }
            //设置标记Tag
            go.name = string.Format("{0:D3}", 0);
            NGUITools.SetActiveSelf(go.gameObject, true);
            return go;
        }

        public static List<GameObject> GetCanUseItemList(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            Transform rootT = root.transform;
            for (int i = 0; i < rootT.childCount; i++)
            {
                GameObject go = rootT.GetChild(i).gameObject;
                if (IsNotTemplateGameObject(go))
                {
                    result.Add(go);
                }
            }
            return result;
        }

        public static List<T> GetCanUseItemList<T>(GameObject root) where T : Component
        {
            List<T> result = new List<T>();
            Transform rootT = root.transform;
            for (int i = 0; i < rootT.childCount; i++)
            {
                Transform subT = rootT.GetChild(i);

                // Children without a T component are skipped, so they are never reused or hidden
                // by UnActiveUnuseItem.
                T com = subT.GetComponent<T>();
                if (com != null && IsNotTemplateGameObject(subT.gameObject))
                {
                    result.Add(com);
                }
            }
            return result;
        }

        /// <summary>
        /// 将没用到的gameObject设置成inActive
        /// </summary>
        /// <param name="canUseList"></param>
        public static void UnActiveUnuseItem(List<GameObject> canUseList)
        {
            // The items still here are the ones GetNewItemObj didn't take, so they stay in the
            // hierarchy but hidden until a later reuse.
            foreach (var item in canUseList)
            {
                NGUITools.SetActiveSelf(item, false);
            }
        }

        /// <summary>
		/// 将没用到的gameObject设置成inActive
		/// </summary>
		/// <param name="canUseList"></param>
		public static void UnActiveUnuseItem<T>(List<T> canUseList) where T :Component
        {
            foreach (var item in canUseList)
            {
                NGUITools.SetActiveSelf(item.gameObject, false);
            }
        }

        /// <summary>
        /// 是否不是模板物体
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        static bool IsNotTemplateGameObject(GameObject go)
        {
            // Matching ignores case, so "Template_Row" counts as a template; a match also
            // deactivates the template if it is active.
            bool result = !go.name.ToLower().Contains("template_");
            if (!result)
            {
                //模板Tag物体没有关闭
                if (go.activeSelf) NGUITools.SetActiveSelf(go, false);
            }
            return result;
        }

    }
}
