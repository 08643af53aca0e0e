using System;

namespace XLua.Ex
{
    /// <summary>
    /// 标记可由 Lua 注入（替换）实现的类
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClassInjector : Attribute
    {
    }
}
