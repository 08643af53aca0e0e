// Replacement for xLua's runtime: the marker attributes the game's classes and the generated glue carry.
using System;

namespace XLua
{
    // class whose methods the hotfix injection hooks
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class HotfixAttribute : Attribute
    {
        public HotfixFlag Flag;

        public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless)
        {
            Flag = flag;
        }
    }

    // method or constructor the hotfix injection hooks
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class LuaHotfixAttribute : Attribute
    {
    }

    // generated delegate type of a hotfix field
    [AttributeUsage(AttributeTargets.Delegate)]
    public class HotfixDelegateAttribute : Attribute
    {
    }

    // type exported to Lua
    public class LuaCallCSharpAttribute : Attribute
    {
    }

    // member left out of the generated glue
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property)]
    public class DoNotGenAttribute : Attribute
    {
    }

    // path of the hotfix field the injector generated for a member
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class GenPathAttribute : Attribute
    {
        public string Path { get; private set; }

        public GenPathAttribute(string path)
        {
            Path = path;
        }
    }
}
