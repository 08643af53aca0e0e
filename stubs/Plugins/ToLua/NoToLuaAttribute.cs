// Stand-in for ToLua's LuaInterface: the attribute that keeps a member out of ToLua's generated bindings.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.All)]
    public class NoToLuaAttribute : Attribute
    {
    }
}
