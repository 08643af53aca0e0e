/*
 * Static wrappers over LTHUtility.Pool that route objects into three named pools: "skill",
 * "effect" and "hud". Spawn and despawn for an object should use the same pool name. Callers here,
 * such as PotionHp, spawn and despawn through the effect pair. Overloads without a position or
 * rotation take them from the passed object's own transform, usually a prefab. HUD objects are
 * spawned at the origin and then parented.
 */
using UnityEngine;
using Game;
using XLua;

namespace Game
{
    public class Pool 
    {
        [LuaHotfix]
        public Pool()
        {
        }

        [LuaHotfix]
        public static GameObject SpawnSkill(GameObject gameObject)
        {
            // Uses the source object's own transform for both position and rotation.
            return SpawnSkill(gameObject,gameObject.transform.position,gameObject.transform.rotation);
        }

        [LuaHotfix]
        public static GameObject SpawnSkill(GameObject gameObject, Vector3 position)
        {
            // Only the rotation comes from the source object.
            return SpawnSkill(gameObject, position, gameObject.transform.rotation);
        }

        [LuaHotfix]
        public static GameObject SpawnSkill(GameObject gameObject, Vector3 position, Quaternion rotation)
        {
            return LTHUtility.Pool.GetPool("skill").Spawn(gameObject, position, rotation);
        }

        [LuaHotfix]
        public static void DespawnSkill(GameObject gameObject)
        {
            LTHUtility.Pool.GetPool("skill").Despawn(gameObject);            
        }

        [LuaHotfix]
        public static GameObject SpawnEffect(GameObject gameObject)
        {
            return SpawnEffect(gameObject, gameObject.transform.position, gameObject.transform.rotation);
        }

        [LuaHotfix]
        public static GameObject SpawnEffect(GameObject gameObject, Vector3 position)
        {
            return SpawnEffect(gameObject, position, gameObject.transform.rotation);
        }

        [LuaHotfix]
        public static GameObject SpawnEffect(GameObject gameObject, Vector3 position, Quaternion rotation)
        {
            return LTHUtility.Pool.GetPool("effect").Spawn(gameObject, position, rotation);
        }

        [LuaHotfix]
        public static void DespawnEffect(GameObject gameObject)
        {
            LTHUtility.Pool.GetPool("effect").Despawn(gameObject);
        }

        [LuaHotfix]
        public static GameObject SpawnHUD(GameObject g,Transform parent)
        {
            GameObject obj = LTHUtility.Pool.GetPool("hud").Spawn(g, Vector3.zero, Quaternion.identity);
            // Parented after spawning. Setting the parent this way keeps the world position, which
            // is the origin, rather than resetting the local position.
            obj.transform.parent = parent;
            return obj;
        }

        [LuaHotfix]
        public static void DespawnHUD(GameObject g)
        {
            LTHUtility.Pool.GetPool("hud").Despawn(g);
        }

    }
}
