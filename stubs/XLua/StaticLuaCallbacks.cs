// Replacement for xLua's runtime: the C functions behind CS.*, typeof, xlua.hotfix/access/private_accessible, print and require.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        static readonly Dictionary<int, ObjectTranslator> pool = new Dictionary<int, ObjectTranslator>();
        static int nextPoolId = 1;
        int poolId;

        // marks a failed call: the Lua side raises the message that follows it
        static readonly IntPtr ErrorMark = new IntPtr(0x7a1e);

        static readonly Dictionary<string, KeraLua.LuaFunction> callbacks = new Dictionary<string, KeraLua.LuaFunction>
        {
            { "index", ObjIndex },
            { "newindex", ObjNewIndex },
            { "call", ObjCall },
            { "eq", ObjEq },
            { "tostring", ObjToString },
            { "gc", ObjGc },
            { "sindex", ClassIndex },
            { "snewindex", ClassNewIndex },
            { "new", ClassNew },
            { "import_type", ImportType },
            { "typeof", TypeOf },
            { "hotfix", Hotfix },
            { "access", Access },
            { "private_accessible", PrivateAccessible },
            { "log", Log },
            { "loader", Loader },
        };

        // Pushes the callbacks table and the error mark, the arguments of LuaEnv's init script.
        internal void PushCallbacks(IntPtr L)
        {
            LuaAPI.lua_newtable(L);
            foreach (var pair in callbacks)
            {
                LuaAPI.lua_pushstring(L, pair.Key);
                LuaAPI.xlua_pushinteger(L, poolId);
                LuaAPI.lua_pushcclosure(L, pair.Value, 1);
                LuaAPI.lua_rawset(L, -3);
            }
            LuaAPI.lua_pushlightuserdata(L, ErrorMark);
        }

        delegate int Body(IntPtr L, ObjectTranslator translator);

        static int Guard(IntPtr L, Body body)
        {
            ObjectTranslator translator;
            lock (pool)
                pool.TryGetValue(LuaAPI.xlua_tointeger(L, LuaAPI.lua_upvalueindex(1)), out translator);
            if (translator == null)
                return 0;
            try
            {
                return body(L, translator);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                LuaAPI.lua_pushlightuserdata(L, ErrorMark);
                LuaAPI.lua_pushstring(L, "c# exception:" + e.Message + "\n" + e.StackTrace);
                return 2;
            }
        }

        static object Self(IntPtr L, ObjectTranslator translator)
        {
            object o = translator.GetUserDataObject(L, 1);
            if (o == null)
                throw new LuaException("not a c# object");
            return o;
        }

        static Type SelfClass(IntPtr L, ObjectTranslator translator, int idx)
        {
            Type t = translator.GetClass(L, idx);
            if (t == null)
                throw new LuaException("#" + idx + " is not a c# class");
            return t;
        }

        // ---------------- members by reflection ----------------

        // a method (or constructor) group: called from Lua with the target first for instance methods
        internal class MethodGroup
        {
            public Type Type;
            public string Name;
            public bool IsStatic;
            public MethodBase[] Methods;
        }

        // an event: called from Lua as ev(target, '+'|'-', fn), ev('+'|'-', fn) for a static one
        internal class EventGroup
        {
            public EventInfo Event;
            public bool IsStatic;
        }

        readonly Dictionary<Type, Dictionary<string, object>> members = new Dictionary<Type, Dictionary<string, object>>();
        readonly Dictionary<Type, Dictionary<string, object>> staticMembers = new Dictionary<Type, Dictionary<string, object>>();
        readonly HashSet<Type> privateAccessible = new HashSet<Type>();

        static MemberInfo MostDerived(MemberInfo a, MemberInfo b)
        {
            if (a == null)
                return b;
            return b.DeclaringType.IsSubclassOf(a.DeclaringType) ? b : a;
        }

        // field, property, MethodGroup, EventGroup or nested Type named name, or null
        object FindMember(Type type, string name, bool isStatic, bool nonPublic)
        {
            BindingFlags flags = BindingFlags.Public | (nonPublic ? BindingFlags.NonPublic : 0)
                | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            MemberInfo found = null;
            List<MethodBase> methods = new List<MethodBase>();
            foreach (MemberInfo m in type.GetMember(name, flags))
            {
                if (m is MethodInfo)
                    methods.Add((MethodInfo)m);
                else if (m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length > 0)
                    continue;
                else if (m is FieldInfo || m is PropertyInfo || m is EventInfo)
                    found = MostDerived(found, m);
            }
            if (found is EventInfo)
                return new EventGroup { Event = (EventInfo)found, IsStatic = isStatic };
            if (found != null)
                return found;
            if (methods.Count > 0)
                return new MethodGroup { Type = type, Name = name, IsStatic = isStatic, Methods = methods.ToArray() };
            if (isStatic)
                return type.GetNestedType(name, BindingFlags.Public | (nonPublic ? BindingFlags.NonPublic : 0));
            return null;
        }

        object GetMember(Type type, string name, bool isStatic, bool nonPublic = false)
        {
            nonPublic |= privateAccessible.Contains(type);
            if (nonPublic && !privateAccessible.Contains(type))
                return FindMember(type, name, isStatic, true);
            var cache = isStatic ? staticMembers : members;
            Dictionary<string, object> byName;
            if (!cache.TryGetValue(type, out byName))
                cache[type] = byName = new Dictionary<string, object>();
            object member;
            if (!byName.TryGetValue(name, out member))
                byName[name] = member = FindMember(type, name, isStatic, nonPublic);
            return member;
        }

        // Pushes the value of member (of target, null for static); false when there is none.
        bool PushMember(IntPtr L, object member, object target)
        {
            if (member is FieldInfo)
                PushAny(L, ((FieldInfo)member).GetValue(target));
            else if (member is PropertyInfo)
                PushAny(L, ((PropertyInfo)member).GetValue(target, null));
            else if (member is Type)
                PushClass(L, (Type)member);
            else if (member != null)
                PushAny(L, member);
            else
                return false;
            return true;
        }

        bool SetMember(IntPtr L, object member, object target, int valueIdx)
        {
            if (member is FieldInfo)
            {
                FieldInfo f = (FieldInfo)member;
                f.SetValue(target, GetObject(L, valueIdx, f.FieldType));
            }
            else if (member is PropertyInfo)
            {
                PropertyInfo p = (PropertyInfo)member;
                p.SetValue(target, GetObject(L, valueIdx, p.PropertyType), null);
            }
            else
            {
                return false;
            }
            return true;
        }

        static readonly Dictionary<ParameterInfo, bool> paramsFlags = new Dictionary<ParameterInfo, bool>();
        static readonly Dictionary<MethodBase, ParameterInfo[]> parameters = new Dictionary<MethodBase, ParameterInfo[]>();

        static bool IsParams(ParameterInfo p)
        {
            lock (paramsFlags)
            {
                bool flag;
                if (!paramsFlags.TryGetValue(p, out flag))
                    paramsFlags[p] = flag = p.ParameterType.IsArray && p.IsDefined(typeof(ParamArrayAttribute), false);
                return flag;
            }
        }

        static ParameterInfo[] Parameters(MethodBase m)
        {
            lock (parameters)
            {
                ParameterInfo[] ps;
                if (!parameters.TryGetValue(m, out ps))
                    parameters[m] = ps = m.GetParameters();
                return ps;
            }
        }

        static bool IsOutOnly(ParameterInfo p)
        {
            return p.ParameterType.IsByRef && p.IsOut;
        }

        // How well the Lua arguments start..top fit the parameters: -1 when they do not, lower is closer.
        int Matches(IntPtr L, int start, int top, ParameterInfo[] ps)
        {
            int arg = start, score = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                if (IsOutOnly(p))
                    continue;
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (i == ps.Length - 1 && IsParams(p) && !(arg == top && Assignable(L, arg, pt)))
                {
                    for (; arg <= top; arg++)
                    {
                        if (!Assignable(L, arg, pt.GetElementType()))
                            return -1;
                        score += Distance(L, arg, pt.GetElementType()) + 1;
                    }
                    return score;
                }
                if (arg > top)
                {
                    if (p.IsOptional)
                        continue;
                    return -1;
                }
                if (!Assignable(L, arg, pt))
                    return -1;
                score += Distance(L, arg, pt);
                arg++;
            }
            return arg > top ? score : -1;
        }

        // How far type is from the natural CLR type of the (assignable) Lua value at idx.
        int Distance(IntPtr L, int idx, Type type)
        {
            if (type == typeof(object))
                return 8;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (LuaAPI.lua_type(L, idx) == LuaTypes.LUA_TNUMBER)
            {
                TypeCode code = Type.GetTypeCode(type);
                if (LuaAPI.lua_isinteger(L, idx))
                    return code == TypeCode.Int32 ? 0 : code == TypeCode.Int64 ? 1 : code == TypeCode.Double ? 2 : code == TypeCode.Single ? 3 : 4;
                return code == TypeCode.Double ? 0 : code == TypeCode.Single ? 1 : 4;
            }
            if (LuaAPI.lua_type(L, idx) == LuaTypes.LUA_TUSERDATA)
            {
                object o = GetUserDataObject(L, idx);
                return o.GetType() == type ? 0 : 1;
            }
            return 0;
        }

        object[] GetArgs(IntPtr L, int start, int top, ParameterInfo[] ps)
        {
            object[] args = new object[ps.Length];
            int arg = start;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (IsOutOnly(p))
                {
                    args[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                    continue;
                }
                if (i == ps.Length - 1 && IsParams(p) && !(arg == top && Assignable(L, arg, pt)))
                {
                    Array rest = Array.CreateInstance(pt.GetElementType(), Math.Max(0, top - arg + 1));
                    for (int k = 0; k < rest.Length; k++)
                        rest.SetValue(GetObject(L, arg + k, pt.GetElementType()), k);
                    args[i] = rest;
                    arg = top + 1;
                    continue;
                }
                if (arg > top)
                {
                    args[i] = p.HasDefaultValue ? p.DefaultValue : Type.Missing;
                    continue;
                }
                args[i] = GetObject(L, arg++, pt);
            }
            return args;
        }

        // Calls the overload fitting the Lua arguments start..top; pushes the result then the ref/out values.
        int Invoke(IntPtr L, MethodBase[] methods, object target, int start, string what)
        {
            int top = LuaAPI.lua_gettop(L);
            MethodBase m = null;
            int best = int.MaxValue;
            foreach (MethodBase candidate in methods)
            {
                int score = Matches(L, start, top, Parameters(candidate));
                // The strict comparison keeps the first overload among equal scores, and the
                // lowest score wins over earlier overloads. xLua's reflection wrapper instead
                // calls the first overload, in order, whose argument check passes.
                if (score >= 0 && score < best)
                {
                    best = score;
                    m = candidate;
                }
            }
            if (m != null)
            {
                ParameterInfo[] ps = Parameters(m);
                object[] args = GetArgs(L, start, top, ps);
                object ret = m is ConstructorInfo ? ((ConstructorInfo)m).Invoke(args) : m.Invoke(target, args);
                int n = 0;
                if (m is ConstructorInfo || ((MethodInfo)m).ReturnType != typeof(void))
                {
                    PushAny(L, ret);
                    n++;
                }
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i].ParameterType.IsByRef)
                    {
                        PushAny(L, args[i]);
                        n++;
                    }
                }
                return n;
            }
            throw new LuaException("invalid arguments to " + what);
        }

        // ---------------- instance metamethods ----------------

        static int ObjIndex(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                object o = Self(l, tr);
                if (LuaAPI.lua_type(l, 2) == LuaTypes.LUA_TSTRING)
                {
                    if (tr.PushMember(l, tr.GetMember(o.GetType(), LuaAPI.lua_tostring(l, 2), false), o))
                        return 1;
                }
                if (o is IList && LuaAPI.lua_type(l, 2) == LuaTypes.LUA_TNUMBER)
                {
                    IList list = (IList)o;
                    int i = LuaAPI.xlua_tointeger(l, 2);
                    if (i >= 0 && i < list.Count)
                    {
                        tr.PushAny(l, list[i]);
                        return 1;
                    }
                }
                else if (o is IDictionary)
                {
                    Type keyType = o.GetType().IsGenericType ? o.GetType().GetGenericArguments()[0] : typeof(object);
                    if (tr.Assignable(l, 2, keyType))
                    {
                        object key = tr.GetObject(l, 2, keyType);
                        IDictionary dict = (IDictionary)o;
                        if (key != null && dict.Contains(key))
                        {
                            tr.PushAny(l, dict[key]);
                            return 1;
                        }
                    }
                }
                LuaAPI.lua_pushnil(l);
                return 1;
            });
        }

        static int ObjNewIndex(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                object o = Self(l, tr);
                if (LuaAPI.lua_type(l, 2) == LuaTypes.LUA_TSTRING
                    && tr.SetMember(l, tr.GetMember(o.GetType(), LuaAPI.lua_tostring(l, 2), false), o, 3))
                    return 0;
                if (o is IList && LuaAPI.lua_type(l, 2) == LuaTypes.LUA_TNUMBER)
                {
                    IList list = (IList)o;
                    Type elem = o.GetType().IsArray ? o.GetType().GetElementType()
                        : o.GetType().IsGenericType ? o.GetType().GetGenericArguments()[0] : typeof(object);
                    list[LuaAPI.xlua_tointeger(l, 2)] = tr.GetObject(l, 3, elem);
                    return 0;
                }
                if (o is IDictionary)
                {
                    Type[] kv = o.GetType().IsGenericType ? o.GetType().GetGenericArguments() : new[] { typeof(object), typeof(object) };
                    ((IDictionary)o)[tr.GetObject(l, 2, kv[0])] = tr.GetObject(l, 3, kv[1]);
                    return 0;
                }
                throw new LuaException("no field " + LuaAPI.lua_tostring(l, 2) + " in " + o.GetType());
            });
        }

        static int ObjCall(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                object o = Self(l, tr);
                if (o is MethodGroup)
                {
                    MethodGroup mg = (MethodGroup)o;
                    object target = null;
                    int start = 2;
                    if (!mg.IsStatic)
                    {
                        target = tr.GetUserDataObject(l, 2);
                        if (!mg.Type.IsInstanceOfType(target))
                            throw new LuaException("call " + mg.Type.Name + "." + mg.Name + " on a wrong or nil target (use ':')");
                        start = 3;
                    }
                    return tr.Invoke(l, mg.Methods, target, start, mg.Type.Name + "." + mg.Name);
                }
                if (o is EventGroup)
                {
                    EventGroup eg = (EventGroup)o;
                    object target = eg.IsStatic ? null : tr.GetUserDataObject(l, 2);
                    int op = eg.IsStatic ? 2 : 3;
                    string how = LuaAPI.lua_tostring(l, op);
                    Delegate handler = tr.GetObject(l, op + 1, eg.Event.EventHandlerType) as Delegate;
                    if (how == "+")
                        eg.Event.AddEventHandler(target, handler);
                    else if (how == "-")
                        eg.Event.RemoveEventHandler(target, handler);
                    else
                        throw new LuaException("event " + eg.Event.Name + " takes '+' or '-'");
                    return 0;
                }
                if (o is Delegate)
                {
                    Delegate d = (Delegate)o;
                    return tr.Invoke(l, new MethodBase[] { d.GetType().GetMethod("Invoke") }, d, 2, d.GetType().Name);
                }
                throw new LuaException("attempt to call a " + o.GetType() + " value");
            });
        }

        static int ObjEq(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                object a = tr.GetUserDataObject(l, 1);
                object b = tr.GetUserDataObject(l, 2);
                LuaAPI.lua_pushboolean(l, a == null ? b == null : a.Equals(b));
                return 1;
            });
        }

        static int ObjToString(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                object o = tr.GetUserDataObject(l, 1);
                LuaAPI.lua_pushstring(l, o == null ? "nil" : o.ToString());
                return 1;
            });
        }

        static int ObjGc(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                bool isClass;
                int id = tr.GetUserDataId(l, 1, out isClass);
                if (id >= 0 && !isClass)
                    tr.CollectObject(id);
                return 0;
            });
        }

        // ---------------- class tables ----------------

        static int ClassIndex(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = SelfClass(l, tr, 1);
                if (LuaAPI.lua_type(l, 2) != LuaTypes.LUA_TSTRING
                    || !tr.PushMember(l, tr.GetMember(type, LuaAPI.lua_tostring(l, 2), true), null))
                    LuaAPI.lua_pushnil(l);
                return 1;
            });
        }

        static int ClassNewIndex(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = SelfClass(l, tr, 1);
                string name = LuaAPI.lua_tostring(l, 2);
                if (name == null || !tr.SetMember(l, tr.GetMember(type, name, true), null, 3))
                    throw new LuaException("no static field " + name + " in " + type);
                return 0;
            });
        }

        static int ClassNew(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = SelfClass(l, tr, 1);
                if (type.IsValueType && LuaAPI.lua_gettop(l) == 1)
                {
                    tr.PushAny(l, Activator.CreateInstance(type));
                    return 1;
                }
                return tr.Invoke(l, type.GetConstructors(), null, 2, type.Name + " constructor");
            });
        }

        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        static Type FindType(string name)
        {
            Type type;
            lock (typesByName)
            {
                if (typesByName.TryGetValue(name, out type))
                    return type;
                type = Type.GetType(name);
                if (type == null)
                {
                    foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        type = asm.GetType(name);
                        if (type != null)
                            break;
                    }
                }
                if (type != null)
                    typesByName[name] = type;
                return type;
            }
        }

        static int ImportType(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = FindType(LuaAPI.lua_tostring(l, 1));
                if (type == null)
                    LuaAPI.lua_pushnil(l);
                else
                    tr.PushClass(l, type);
                return 1;
            });
        }

        static int TypeOf(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = tr.GetClass(l, 1) ?? tr.GetUserDataObject(l, 1) as Type;
                if (type == null)
                    throw new LuaException("typeof takes a class");
                tr.PushAny(l, type);
                return 1;
            });
        }

        // xlua.hotfix(cls, name, fn) / xlua.hotfix(cls, {name = fn, ...}): sets the class's static
        // __HotfixN_name fields (_c__HotfixN_ctor for ".ctor") to fn as their delegate type, or clears them for nil.
        static int Hotfix(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = SelfClass(l, tr, 1);
                if (LuaAPI.lua_type(l, 2) == LuaTypes.LUA_TTABLE)
                {
                    LuaAPI.lua_pushnil(l);
                    while (LuaAPI.lua_next(l, 2) != 0)
                    {
                        if (LuaAPI.lua_type(l, -2) != LuaTypes.LUA_TSTRING)
                            throw new LuaException("xlua.hotfix takes method names as keys");
                        tr.HotfixOne(l, type, LuaAPI.lua_tostring(l, -2), LuaAPI.lua_gettop(l));
                        LuaAPI.lua_pop(l, 1);
                    }
                }
                else
                {
                    tr.HotfixOne(l, type, LuaAPI.lua_tostring(l, 2), 3);
                }
                return 0;
            });
        }

        void HotfixOne(IntPtr L, Type type, string name, int fnIdx)
        {
            bool isCtor = name == ".ctor";
            string prefix = isCtor ? "_c__Hotfix" : "__Hotfix";
            string suffix = isCtor ? "_ctor" : "_" + name;
            bool clear = LuaAPI.lua_type(L, fnIdx) == LuaTypes.LUA_TNIL || LuaAPI.lua_type(L, fnIdx) == LuaTypes.LUA_TNONE;
            if (!clear && LuaAPI.lua_type(L, fnIdx) != LuaTypes.LUA_TFUNCTION)
                throw new LuaException("xlua.hotfix takes a function or nil for " + name);
            int count = 0;
            for (int i = 0; ; i++)
            {
                FieldInfo field = type.GetField(prefix + i + suffix, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null)
                    break;
                field.SetValue(null, clear ? null : CreateDelegateBridge(L, field.FieldType, fnIdx));
                count++;
            }
            if (count == 0)
                throw new LuaException("can not find method " + name + " in " + type + ", is it marked for hotfix?");
        }

        // xlua.access(cls|obj, name[, value]): reads or writes a member, non-public ones included.
        static int Access(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type cls = tr.GetClass(l, 1);
                object target = cls == null ? Self(l, tr) : null;
                Type type = cls ?? target.GetType();
                string name = LuaAPI.lua_tostring(l, 2);
                object member = tr.GetMember(type, name, cls != null, true);
                if (LuaAPI.lua_gettop(l) >= 3)
                {
                    if (!tr.SetMember(l, member, target, 3))
                        throw new LuaException("no field " + name + " in " + type);
                    return 0;
                }
                if (!tr.PushMember(l, member, target))
                    LuaAPI.lua_pushnil(l);
                return 1;
            });
        }

        static int PrivateAccessible(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                Type type = SelfClass(l, tr, 1);
                if (tr.privateAccessible.Add(type))
                {
                    tr.members.Remove(type);
                    tr.staticMembers.Remove(type);
                }
                return 0;
            });
        }

        static int Log(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                // Logs the tab-joined print line as it is, without the "LUA: " prefix that xLua's
                // print puts in front of it.
                UnityEngine.Debug.Log(LuaAPI.lua_tostring(l, 1));
                return 0;
            });
        }

        // package searcher over LuaEnv.AddLoader's loaders
        static int Loader(IntPtr L)
        {
            return Guard(L, (l, tr) =>
            {
                string name = LuaAPI.lua_tostring(l, 1);
                foreach (LuaEnv.CustomLoader loader in tr.luaEnv.customLoaders)
                {
                    string path = name;
                    byte[] bytes = loader(ref path);
                    if (bytes == null)
                        continue;
                    if (LuaAPI.luaL_loadbuffer(l, bytes, "@" + path) != 0)
                        throw new LuaException("error loading module " + name + " from " + path + ":\n" + LuaAPI.lua_tostring(l, -1));
                    LuaAPI.lua_pushstring(l, path);
                    return 2;
                }
                LuaAPI.lua_pushstring(l, "\n\tno custom loader found '" + name + "'");
                return 1;
            });
        }
    }
}
