// Stand-in for the Unity engine: the Java bridge of Android players. This is a Linux player: there is no Java VM.
// A Java class is found as a loaded class of the same full name (the stand-in of that outside library); calls go to
// its public methods of that name. A class or method with no stand-in logs a line and answers no value (null / 0).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>();

        readonly string m_ClassName;
        readonly Type m_Type;
        readonly object m_Object;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Type = FindClass(className);
            if (m_Type != null && !(this is AndroidJavaClass))
                m_Object = Activator.CreateInstance(m_Type, args);
        }

        AndroidJavaObject(object obj)
        {
            m_Type = obj.GetType();
            m_ClassName = m_Type.FullName;
            m_Object = obj;
        }

        public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(m_Object, methodName, args, typeof(T))); }

        public void Call(string methodName, params object[] args) { Invoke(m_Object, methodName, args, typeof(void)); }

        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(null, methodName, args, typeof(T))); }

        static T Result<T>(object value) { return value == null ? default(T) : (T)value; }

        object Invoke(object target, string methodName, object[] args, Type returnType)
        {
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo m = m_Type == null ? null : m_Type.GetMethod(methodName, flags);
            if (m == null)
            {
                Debug.Log("[Android] no Java VM: " + m_ClassName + "." + methodName);
                return null;
            }
            object value = m.Invoke(target, args);
            if (value != null && returnType == typeof(AndroidJavaObject))
                return new AndroidJavaObject(value);
            return value;
        }

        static Type FindClass(string className)
        {
            Type type;
            if (s_Classes.TryGetValue(className, out type))
                return type;
            var loaded = new HashSet<string>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                loaded.Add(a.GetName().Name);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? a.GetType(className);
                foreach (AssemblyName n in a.GetReferencedAssemblies())
                {
                    if (type != null || !loaded.Add(n.Name)) continue;
                    try { type = Assembly.Load(n).GetType(className); }
                    catch (Exception) { }
                }
            }
            s_Classes[className] = type;
            return type;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
