// Stand-in for the Unity engine: the Java bridge of Android players. This is a Linux player with no Java VM:
// a Java class is looked up as a C# class of the same full name (a stand-in for that Java code, e.g. an SDK's)
// in the loaded assemblies and the ones they reference; calls go to its methods by name. A class that has no
// stand-in answers no value (null / 0), as an object that is not there, with a log line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>();

        readonly string m_ClassName;
        readonly Type m_Type;
        readonly object m_Target;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Type = FindClass(className);
            if (m_Type != null && !(this is AndroidJavaClass))
                m_Target = Activator.CreateInstance(m_Type, args);
        }

        AndroidJavaObject(object target)
        {
            m_Target = target;
            m_Type = target.GetType();
            m_ClassName = m_Type.FullName;
        }

        static Type FindClass(string className)
        {
            Type type;
            if (s_Classes.TryGetValue(className, out type))
                return type;
            var seen = new HashSet<string>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().ToList())
            {
                type = assembly.GetType(className) ?? FindInReferences(assembly, className, seen);
                if (type != null)
                    break;
            }
            s_Classes[className] = type;
            return type;
        }

        static Type FindInReferences(Assembly assembly, string className, HashSet<string> seen)
        {
            foreach (AssemblyName name in assembly.GetReferencedAssemblies())
            {
                if (!seen.Add(name.FullName) || name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft"))
                    continue;
                try
                {
                    Type type = Assembly.Load(name).GetType(className);
                    if (type != null)
                        return type;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        object Invoke(string methodName, bool isStatic, object[] args)
        {
            MethodInfo method = m_Type == null ? null : m_Type.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance))
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null || (!isStatic && m_Target == null))
            {
                Debug.Log("[Android] no Java VM: " + m_ClassName + "." + methodName);
                return null;
            }
            return method.Invoke(isStatic ? null : m_Target, args);
        }

        static T Convert<T>(object value)
        {
            if (value == null)
                return default(T);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value);
            return (T)System.Convert.ChangeType(value, typeof(T));
        }

        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, false, args)); }

        public void Call(string methodName, params object[] args) { Invoke(methodName, false, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, true, args)); }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, true, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
