/*
 * Attribute for fields only that records a directory path; the parameterless form stores an empty
 * path.
 */
using System;

namespace Game
{
    /// <summary>
    /// 标记保存资源名的字段，供检查资源是否存在；path 为资源所在目录（可为空）
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CheckResourceAttr : Attribute
    {
        public readonly string path;

        public CheckResourceAttr()
            : this(string.Empty)
        {
        }

        public CheckResourceAttr(string path)
        {
            this.path = path;
        }
    }
}
