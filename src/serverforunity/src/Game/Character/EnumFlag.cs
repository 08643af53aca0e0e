using System;

namespace Game
{
    /// <summary>
    /// 标记按位组合的枚举字段，在面板上按多选显示
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumFlag : Attribute
    {
    }
}
