/*
 * Keeps named pools of reusable GameObjects. A static table maps each name to its Pool component.
 * GetPool creates a new pool object when the name is missing or its component was destroyed. Spawn
 * pops an idle instance of a prefab or instantiates a new one, recording which prefab the new one
 * came from. Despawn deactivates and stacks only instances this pool created and destroys anything
 * else. Clean destroys inactive instances, or every instance when asked, and empties the idle
 * stacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LTHUtility
{
    /// <summary>
    /// 对象池：按预设复用实例，回收时隐藏并挂回池节点
    /// </summary>
    public class Pool : MonoBehaviour
    {
        /// <summary>
        /// Shared by all pools. Awake and GetPool write entries, and OnDestroy removes an entry
        /// only while it still points at the pool being destroyed.
        /// </summary>
        static readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

        public string poolName;

        /// <summary>
        /// Idle instances for each prefab. They may include objects destroyed while idle, which
        /// Spawn skips.
        /// </summary>
        readonly Dictionary<GameObject, Stack<GameObject>> idle = new Dictionary<GameObject, Stack<GameObject>>();
        /// <summary>
        /// Maps each instance this pool instantiated to its prefab. Despawn uses it to tell pooled
        /// objects from foreign ones, and Clean uses it to find every instance.
        /// </summary>
        readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// 取名为 name 的池，没有就在场景中新建一个
        /// </summary>
        public static Pool GetPool(string name)
        {
            Pool pool;
            // The pool == null test uses Unity's destroyed-object check, so a pool removed along
            // with its scene is replaced rather than returned.
            if (!pools.TryGetValue(name, out pool) || pool == null)
            {
                GameObject go = new GameObject("Pool_" + name);
                pool = go.AddComponent<Pool>();
                pool.poolName = name;
                pools[name] = pool;
            }
            return pool;
        }

        void Awake()
        {
            if (!string.IsNullOrEmpty(poolName))
            {
                pools[poolName] = this;
            }
        }

        void OnDestroy()
        {
            Pool pool;
            if (poolName != null && pools.TryGetValue(poolName, out pool) && pool == this)
            {
                pools.Remove(poolName);
            }
        }

        public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            Stack<GameObject> stack;
            GameObject go = null;
            if (idle.TryGetValue(prefab, out stack))
            {
                // Pops past entries that Unity has destroyed, so a dead reference is never handed
                // out.
                while (stack.Count > 0 && go == null)
                {
                    go = stack.Pop();
                }
            }
            if (go == null)
            {
                go = (GameObject)Instantiate(prefab, position, rotation);
                go.name = prefab.name;
                prefabOf[go] = prefab;
            }
            go.transform.parent = transform;
            // Position and rotation are set again because a reused instance keeps the transform it
            // had when despawned.
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
            return go;
        }

        public void Despawn(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            GameObject prefab;
            if (!prefabOf.TryGetValue(go, out prefab))
            {
                Destroy(go);
                return;
            }
            go.SetActive(false);
            go.transform.parent = transform;
            Stack<GameObject> stack;
            if (!idle.TryGetValue(prefab, out stack))
            {
                stack = new Stack<GameObject>();
                idle[prefab] = stack;
            }
            // The Contains check keeps a double Despawn from stacking one instance twice, which
            // would let two Spawn calls return the same object.
            if (!stack.Contains(go))
            {
                stack.Push(go);
            }
        }

        /// <summary>
        /// 清空池：销毁空闲的实例，includeSpawned 为 true 时连同在用的实例一起销毁
        /// </summary>
        public void Clean(bool includeSpawned)
        {
            foreach (GameObject go in new List<GameObject>(prefabOf.Keys))
            {
                // Destroyed entries are always removed. Live ones are removed only when inactive,
                // unless includeSpawned is true.
                if (go == null || includeSpawned || !go.activeSelf)
                {
                    if (go != null)
                    {
                        Destroy(go);
                    }
                    prefabOf.Remove(go);
                }
            }
            // Despawn deactivates idle instances, so the loop above normally destroyed them, and
            // the stacks can be emptied outright.
            idle.Clear();
        }
    }
}
