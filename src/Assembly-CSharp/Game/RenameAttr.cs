/*
 * Field-only attribute whose constructor stores a display label in the read-only name field.
 */
using System;

namespace Game
{
    /// <summary>
    /// 在面板上用另一个名字（通常是中文）显示字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RenameAttr : Attribute
    {
        public readonly string name;

        public RenameAttr(string name)
        {
            this.name = name;
        }
    }
}
