/*
 * Declares LoadContainer, a serializable pair of a LoadType and GameObjects, with a helper that
 * filters its objects by name against another container.
 */
using UnityEngine;
using System;
using GameClient;
using System.Collections.Generic;
using XPlugin;


namespace UI
{
    [Serializable]
    public class LoadContainer
    {
        /// <summary>
        /// 装载类型
        /// </summary>
        public LoadType type;

        /// <summary>
        /// 提示物品
        /// </summary>
        public GameObject[] loadItems;

        public LoadContainer(LoadType _type, GameObject[] _loadItems)
        {
            type = _type;
            loadItems = _loadItems;
        }

        /// <summary>
        /// 返回other中不含同名gameobject的项
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public LoadContainer ReturnDifferent(LoadContainer other)
        {
            // Matches by name, not by reference: with this {A, B, C} and other {B}, the result
            // holds A and C, keeps this container's type and order, and keeps any duplicate of A.
            List<GameObject> goList = new List<GameObject>();

            bool bHas = false;
            foreach (var go1 in loadItems)
            {
                bHas = false;
                foreach (var go2 in other.loadItems)
                {
                    if (go2.name == go1.name)
                    {
                        bHas = true;
                        break;
                    }
                }

                if (!bHas)
                {
                    goList.Add(go1);
                }
            }
            // A new container is returned and neither input is changed.
            return new LoadContainer(type, goList.ToArray());
        }
    }
}
