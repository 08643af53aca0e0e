/*
 * Loads prefabs by path. Skill prefabs come through UResources under "update/skill/" and their
 * SkillBase is returned. Other prefabs come through Resources and are instantiated. A missing
 * asset logs an error and returns null.
 */
using UnityEngine;
using XPlugin.Update;

namespace Game
{
    /// <summary>
    /// 加载并实例化游戏对象的工具
    /// </summary>
    public static class GameObjectUtility
    {
        /// <summary>
        /// 从更新资源 update/skill/ 加载技能预设
        /// </summary>
        public static SkillBase LoadSkillFromUpdate(string name)
        {
            GameObject go = UResources.Load<GameObject>("update/skill/" + name);
            if (go == null)
            {
                Debug.LogError("技能预设不存在: update/skill/" + name);
                return null;
            }
            // GetComponent returns null when the prefab has no SkillBase, and no error is logged
            // in that case.
            return go.GetComponent<SkillBase>();
        }

        /// <summary>
        /// 从 Resources 加载并实例化
        /// </summary>
        public static GameObject LoadAndIns(string name)
        {
            GameObject prefab = Resources.Load<GameObject>(name);
            // The prefab is loaded here only to read its own position and rotation, then loaded
            // again by the overload. If it is missing, identity values are passed and the overload
            // logs and returns null.
            return LoadAndIns(name, prefab == null ? Vector3.zero : prefab.transform.position,
                prefab == null ? Quaternion.identity : prefab.transform.rotation);
        }

        public static GameObject LoadAndIns(string name, Vector3 pos, Quaternion rot)
        {
            GameObject prefab = Resources.Load<GameObject>(name);
            if (prefab == null)
            {
                Debug.LogError("资源不存在: " + name);
                return null;
            }
            return (GameObject)Object.Instantiate(prefab, pos, rot);
        }
    }
}
