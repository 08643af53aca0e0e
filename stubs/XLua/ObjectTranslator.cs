// Replacement for xLua's runtime: ObjectTranslator, which pushes CLR values to Lua and reads Lua values back as CLR values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        internal readonly LuaEnv luaEnv;
        internal int objMetaRef, clsMetaRef, cacheRef, fn2refRef, clsTableRef;

        // CLR objects held by Lua userdata: the userdata stores the index in objects
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeIds = new Stack<int>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, int> classIds = new Dictionary<Type, int>();
        readonly Dictionary<int, WeakReference<DelegateBridgeBase>> bridges = new Dictionary<int, WeakReference<DelegateBridgeBase>>();
        readonly ConditionalWeakTable<Delegate, DelegateBridgeBase> delegateOwners = new ConditionalWeakTable<Delegate, DelegateBridgeBase>();

        public ObjectTranslator(LuaEnv luaenv)
        {
            luaEnv = luaenv;
            lock (pool)
            {
                poolId = nextPoolId++;
                pool[poolId] = this;
            }
        }

        int AddObject(object o)
        {
            if (freeIds.Count > 0)
            {
                int id = freeIds.Pop();
                objects[id] = o;
                return id;
            }
            objects.Add(o);
            return objects.Count - 1;
        }

        void NewUserData(IntPtr L, int id, int metaRef)
        {
            IntPtr p = LuaAPI.lua_newuserdata(L, 4);
            System.Runtime.InteropServices.Marshal.WriteInt32(p, id);
            LuaAPI.lua_getref(L, metaRef);
            LuaAPI.lua_setmetatable(L, -2);
        }

        // Pushes o as a userdata; a reference object keeps one userdata while Lua holds it.
        void PushObject(IntPtr L, object o)
        {
            bool byRef = !o.GetType().IsValueType;
            int id;
            if (byRef && reverseMap.TryGetValue(o, out id))
            {
                LuaAPI.lua_getref(L, cacheRef);
                LuaAPI.xlua_rawgeti(L, -1, id);
                if (LuaAPI.lua_type(L, -1) == LuaTypes.LUA_TUSERDATA)
                {
                    LuaAPI.lua_remove(L, -2);
                    return;
                }
                LuaAPI.lua_pop(L, 2);
            }
            id = AddObject(o);
            NewUserData(L, id, objMetaRef);
            if (byRef)
            {
                reverseMap[o] = id;
                LuaAPI.lua_getref(L, cacheRef);
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.xlua_rawseti(L, -2, id);
                LuaAPI.lua_pop(L, 1);
            }
        }

        // Pushes the class table of type (CS.X.Y): static members, constructors by call.
        internal void PushClass(IntPtr L, Type type)
        {
            int id;
            LuaAPI.lua_getref(L, clsTableRef);
            if (!classIds.TryGetValue(type, out id))
            {
                id = AddObject(type);
                classIds[type] = id;
                NewUserData(L, id, clsMetaRef);
                LuaAPI.xlua_rawseti(L, -2, id);
            }
            LuaAPI.xlua_rawgeti(L, -1, id);
            LuaAPI.lua_remove(L, -2);
        }

        internal void CollectObject(int id)
        {
            object o = objects[id];
            objects[id] = null;
            freeIds.Push(id);
            int mapped;
            if (o != null && reverseMap.TryGetValue(o, out mapped) && mapped == id)
                reverseMap.Remove(o);
        }

        // Index of the object held by our userdata at idx, or -1; isClass tells a class table.
        int GetUserDataId(IntPtr L, int idx, out bool isClass)
        {
            isClass = false;
            if (LuaAPI.lua_type(L, idx) != LuaTypes.LUA_TUSERDATA || LuaAPI.lua_getmetatable(L, idx) == 0)
                return -1;
            LuaAPI.lua_getref(L, objMetaRef);
            bool isObj = LuaAPI.lua_rawequal(L, -1, -2);
            LuaAPI.lua_pop(L, 1);
            if (!isObj)
            {
                LuaAPI.lua_getref(L, clsMetaRef);
                isClass = LuaAPI.lua_rawequal(L, -1, -2);
                LuaAPI.lua_pop(L, 1);
            }
            LuaAPI.lua_pop(L, 1);
            if (!isObj && !isClass)
                return -1;
            return LuaAPI.xlua_touserdata_id(L, idx);
        }

        internal object GetUserDataObject(IntPtr L, int idx)
        {
            bool isClass;
            int id = GetUserDataId(L, idx, out isClass);
            return id < 0 ? null : objects[id];
        }

        internal Type GetClass(IntPtr L, int idx)
        {
            bool isClass;
            int id = GetUserDataId(L, idx, out isClass);
            return isClass ? (Type)objects[id] : null;
        }

        public void PushAny(IntPtr L, object o)
        {
            if (o == null)
            {
                LuaAPI.lua_pushnil(L);
                return;
            }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.String:
                    LuaAPI.lua_pushstring(L, (string)o);
                    return;
                case TypeCode.Boolean:
                    LuaAPI.lua_pushboolean(L, (bool)o);
                    return;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.Char:
                    if (o is Enum)
                        break;
                    LuaAPI.lua_pushint64(L, Convert.ToInt64(o));
                    return;
                case TypeCode.UInt64:
                    if (o is Enum)
                        break;
                    LuaAPI.lua_pushuint64(L, (ulong)o);
                    return;
                case TypeCode.Single:
                case TypeCode.Double:
                // Decimal is pushed here as a Lua double, so digits past double precision are
                // lost. xLua keeps a decimal as its own userdata value, so it reads back exact.
                case TypeCode.Decimal:
                    LuaAPI.lua_pushnumber(L, Convert.ToDouble(o));
                    return;
            }
            if (o is LuaBase)
            {
                ((LuaBase)o).push(L);
                return;
            }
            if (o is byte[])
            {
                LuaAPI.xlua_pushlstring(L, (byte[])o);
                return;
            }
            if (o is IntPtr)
            {
                LuaAPI.lua_pushlightuserdata(L, (IntPtr)o);
                return;
            }
            DelegateBridgeBase owner;
            if (o is Delegate && delegateOwners.TryGetValue((Delegate)o, out owner))
            {
                owner.push(L);
                return;
            }
            PushObject(L, o);
        }

        public void Push(IntPtr L, object o)
        {
            PushAny(L, o);
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            v = (T)GetObject(L, index, typeof(T));
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return GetObject(L, index, typeof(T)) as T;
        }

        // Lua values from index to the top, as T.
        public T[] GetParams<T>(IntPtr L, int index)
        {
            int top = LuaAPI.lua_gettop(L);
            T[] ret = new T[Math.Max(0, top - index + 1)];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = (T)GetObject(L, index + i, typeof(T));
            return ret;
        }

        static bool IsNumeric(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                case TypeCode.Char:
                    return true;
            }
            return false;
        }

        static bool IsTableTarget(Type t)
        {
            if (t.IsArray)
                return true;
            if (!t.IsGenericType)
                return false;
            Type g = t.GetGenericTypeDefinition();
            return g == typeof(List<>) || g == typeof(Dictionary<,>);
        }

        // Whether the Lua value at index can be read as type.
        public bool Assignable(IntPtr L, int index, Type type)
        {
            if (type == typeof(object))
                return true;
            Type underlying = Nullable.GetUnderlyingType(type);
            LuaTypes lt = LuaAPI.lua_type(L, index);
            if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
                return !type.IsValueType || underlying != null;
            if (underlying != null)
                type = underlying;
            switch (lt)
            {
                case LuaTypes.LUA_TNUMBER:
                    if (LuaAPI.lua_isinteger(L, index))
                        return IsNumeric(type) || type.IsEnum;
                    return IsNumeric(type) && (Type.GetTypeCode(type) >= TypeCode.Single || LuaAPI.lua_tonumber(L, index) % 1 == 0);
                case LuaTypes.LUA_TSTRING:
                    return type == typeof(string) || type == typeof(byte[]);
                case LuaTypes.LUA_TBOOLEAN:
                    return type == typeof(bool);
                case LuaTypes.LUA_TTABLE:
                    return type.IsAssignableFrom(typeof(LuaTable)) || IsTableTarget(type);
                case LuaTypes.LUA_TFUNCTION:
                    return type.IsAssignableFrom(typeof(LuaFunction)) || typeof(Delegate).IsAssignableFrom(type);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return type == typeof(IntPtr);
                case LuaTypes.LUA_TUSERDATA:
                    object o = GetUserDataObject(L, index);
                    return o != null && (type.IsInstanceOfType(o) || (o is Enum && (IsNumeric(type) || type.IsEnum)));
            }
            return false;
        }

        // The Lua value at index as type (null or the default value for nil).
        public object GetObject(IntPtr L, int index, Type type)
        {
            if (index < 0 && index > LuaAPI.LUA_REGISTRYINDEX)
                index = LuaAPI.lua_gettop(L) + index + 1;
            Type underlying = Nullable.GetUnderlyingType(type);
            LuaTypes lt = LuaAPI.lua_type(L, index);
            if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            if (underlying != null)
                type = underlying;
            switch (lt)
            {
                case LuaTypes.LUA_TNUMBER:
                    if (type == typeof(object))
                    {
                        if (!LuaAPI.lua_isinteger(L, index))
                            return LuaAPI.lua_tonumber(L, index);
                        long n = LuaAPI.lua_toint64(L, index);
                        return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
                    }
                    if (type.IsEnum)
                        return Enum.ToObject(type, LuaAPI.lua_toint64(L, index));
                    if (type == typeof(ulong))
                        return LuaAPI.lua_touint64(L, index);
                    if (LuaAPI.lua_isinteger(L, index))
                        return Convert.ChangeType(LuaAPI.lua_toint64(L, index), type);
                    return Convert.ChangeType(LuaAPI.lua_tonumber(L, index), type);
                case LuaTypes.LUA_TSTRING:
                    if (type == typeof(byte[]))
                        return LuaAPI.lua_tobytes(L, index);
                    return LuaAPI.lua_tostring(L, index);
                case LuaTypes.LUA_TBOOLEAN:
                    return LuaAPI.lua_toboolean(L, index);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return LuaAPI.lua_touserdata(L, index);
                case LuaTypes.LUA_TTABLE:
                    if (IsTableTarget(type))
                        return TableTo(L, index, type);
                    // Any table target other than an array, List<T> or Dictionary<K,V> gets a
                    // LuaTable here. xLua instead builds the requested class or struct from the
                    // table's fields. In this stub, Get<T> with such a T throws an invalid cast.
                    LuaAPI.lua_pushvalue(L, index);
                    return new LuaTable(LuaAPI.luaL_ref(L), luaEnv);
                case LuaTypes.LUA_TFUNCTION:
                    if (typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate))
                        return CreateDelegateBridge(L, type, index);
                    LuaAPI.lua_pushvalue(L, index);
                    return new LuaFunction(LuaAPI.luaL_ref(L), luaEnv);
                case LuaTypes.LUA_TUSERDATA:
                    object o = GetUserDataObject(L, index);
                    if (o is Enum && type != typeof(object) && !type.IsInstanceOfType(o))
                        return type.IsEnum ? Enum.ToObject(type, o) : Convert.ChangeType(o, type);
                    return o;
            }
            return null;
        }

        // A Lua array becomes T[] or List<T>; a table of pairs becomes Dictionary<K,V>.
        object TableTo(IntPtr L, int index, Type type)
        {
            if (type.IsArray || type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                int n = LuaAPI.xlua_objlen(L, index);
                IList list = type.IsArray ? (IList)Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < n; i++)
                {
                    LuaAPI.xlua_rawgeti(L, index, i + 1);
                    object v = GetObject(L, -1, elem);
                    if (type.IsArray)
                        list[i] = v;
                    else
                        list.Add(v);
                    LuaAPI.lua_pop(L, 1);
                }
                return list;
            }
            Type[] kv = type.GetGenericArguments();
            IDictionary dict = (IDictionary)Activator.CreateInstance(type);
            LuaAPI.lua_pushnil(L);
            while (LuaAPI.lua_next(L, index) != 0)
            {
                if (Assignable(L, -2, kv[0]) && Assignable(L, -1, kv[1]))
                    dict[GetObject(L, -2, kv[0])] = GetObject(L, -1, kv[1]);
                LuaAPI.lua_pop(L, 1);
            }
            return dict;
        }

        // A delegate of delegateType that calls the Lua function at index; one bridge per function.
        public object CreateDelegateBridge(IntPtr L, Type delegateType, int idx)
        {
            if (idx < 0 && idx > LuaAPI.LUA_REGISTRYINDEX)
                idx = LuaAPI.lua_gettop(L) + idx + 1;
            DelegateBridgeBase bridge = null;
            LuaAPI.lua_getref(L, fn2refRef);
            LuaAPI.lua_pushvalue(L, idx);
            LuaAPI.lua_rawget(L, -2);
            if (LuaAPI.lua_type(L, -1) == LuaTypes.LUA_TNUMBER)
            {
                WeakReference<DelegateBridgeBase> weak;
                if (bridges.TryGetValue(LuaAPI.xlua_tointeger(L, -1), out weak))
                    weak.TryGetTarget(out bridge);
            }
            LuaAPI.lua_pop(L, 1);
            if (bridge == null)
            {
                LuaAPI.lua_pushvalue(L, idx);
                int reference = LuaAPI.luaL_ref(L);
                LuaAPI.lua_pushvalue(L, idx);
                LuaAPI.xlua_pushinteger(L, reference);
                LuaAPI.lua_rawset(L, -3);
                bridge = new DelegateBridge(reference, luaEnv);
                bridges[reference] = new WeakReference<DelegateBridgeBase>(bridge);
            }
            LuaAPI.lua_pop(L, 1);
            Delegate d = bridge.GetDelegateByType(delegateType);
            delegateOwners.AddOrUpdate(d, bridge);
            return d;
        }

        internal void ReleaseLuaBase(IntPtr L, int reference, bool isDelegate)
        {
            if (isDelegate)
            {
                bridges.Remove(reference);
                LuaAPI.lua_getref(L, fn2refRef);
                LuaAPI.lua_getref(L, reference);
                LuaAPI.lua_pushvalue(L, -1);
                LuaAPI.lua_rawget(L, -3);
                bool mine = LuaAPI.lua_type(L, -1) == LuaTypes.LUA_TNUMBER && LuaAPI.xlua_tointeger(L, -1) == reference;
                LuaAPI.lua_pop(L, 1);
                if (mine)
                {
                    LuaAPI.lua_pushnil(L);
                    LuaAPI.lua_rawset(L, -3);
                }
                else
                {
                    LuaAPI.lua_pop(L, 1);
                }
                LuaAPI.lua_pop(L, 1);
            }
            LuaAPI.lua_unref(L, reference);
        }

        internal bool AllDelegateBridgeReleased()
        {
            foreach (var weak in bridges.Values)
            {
                DelegateBridgeBase bridge;
                if (weak.TryGetTarget(out bridge))
                    return false;
            }
            return true;
        }

        internal void Release()
        {
            lock (pool)
                pool.Remove(poolId);
        }
    }
}
