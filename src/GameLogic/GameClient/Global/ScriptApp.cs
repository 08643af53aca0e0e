/*
 * Static helpers for Lua scripts: one attaches a script as a component on the script module's game
 * object, the other resolves a type name across the loaded assemblies.
 */
using System;
using XPlugin.XLua;
using XLua;
using System.Reflection;

namespace GameClient
{
    public class ScriptApp
    {
        public static LuaComponent AddLuaComponent(LuaTable script)
        {
            return LuaComponent.AddToTarget<LuaComponent>(script, Client.Script.gameObject);
        }

        public static Type TypeOf(string className)
        {
            // The first assembly holding that full type name wins, and null is returned if none
            // does.
            foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = ass.GetType(className);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
