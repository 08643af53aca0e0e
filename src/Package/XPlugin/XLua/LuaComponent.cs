/*
 * AddToTarget adds the component and binds a Lua table to it; Bind caches the table's Start,
 * Update and OnDestroy functions and calls Awake at once. Unity's Start, Update and OnDestroy then
 * forward to the cached functions, skipping any the table lacks.
 */
using UnityEngine;
using XLua;

namespace XPlugin.XLua
{
    // A behaviour driven by a Lua table: calls the table's Awake/Start/Update/OnDestroy, with the table as self.
    public class LuaComponent : MonoBehaviour
    {
        public LuaTable Script { get; private set; }

        private LuaFunction start;
        private LuaFunction update;
        private LuaFunction onDestroy;

        public static T AddToTarget<T>(LuaTable script, GameObject target) where T : LuaComponent
        {
            T com = target.AddComponent<T>();
            // Unity has already run the component's own Awake during AddComponent, so the Lua
            // Awake runs just after, inside Bind.
            com.Bind(script);
            return com;
        }

        private void Bind(LuaTable script)
        {
            this.Script = script;
            // Functions are looked up once here, so assigning them on the table later has no
            // effect.
            this.start = script.Get<LuaFunction>("Start");
            this.update = script.Get<LuaFunction>("Update");
            this.onDestroy = script.Get<LuaFunction>("OnDestroy");
            LuaFunction awake = script.Get<LuaFunction>("Awake");
            if (awake != null)
                awake.Call(script);
        }

        void Start()
        {
            if (this.start != null)
                this.start.Call(this.Script);
        }

        void Update()
        {
            if (this.update != null)
                this.update.Call(this.Script);
        }

        void OnDestroy()
        {
            if (this.onDestroy != null)
                this.onDestroy.Call(this.Script);
            // References are dropped after the Lua callback so the component keeps nothing from
            // Lua afterwards.
            this.start = this.update = this.onDestroy = null;
            this.Script = null;
        }
    }
}
