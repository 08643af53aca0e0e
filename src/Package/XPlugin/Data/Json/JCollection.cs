/*
 * Base for objects and arrays; reading either one as a string returns its ToString text.
 */
namespace XPlugin.Data.Json
{
    // 对象和数组的基类
    public abstract class JCollection : JToken
    {
        public abstract void Clear();

        public override string AsString()
        {
            return ToString();
        }
    }
}
