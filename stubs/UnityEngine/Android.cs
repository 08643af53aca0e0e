// Stand-in for the Unity engine: the Java bridge of Android players. This is a Linux player: there is no Java VM,
// so a call logs a line and answers no value (null / 0), as an object that is not there.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("[Android] no Java VM: " + m_ClassName + "." + methodName);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Debug.Log("[Android] no Java VM: " + m_ClassName + "." + methodName); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log("[Android] no Java VM: " + m_ClassName + "." + methodName);
            return default(T);
        }

    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
