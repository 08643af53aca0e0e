// Replacement for xLua's runtime: LuaBase, LuaTable, LuaFunction and LuaException, C# handles on Lua values.
using System;
using System.Collections;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public abstract class LuaBase : IDisposable
    {
        protected bool disposed;
        protected readonly int luaReference;
        protected readonly LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        ~LuaBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposeManagedResources)
        {
            if (disposed)
                return;
            disposed = true;
            if (luaEnv == null)
                return;
            if (disposeManagedResources)
            {
                lock (luaEnv.luaEnvLock)
                {
                    if (luaEnv.rawL != IntPtr.Zero)
                        luaEnv.translator.ReleaseLuaBase(luaEnv.rawL, luaReference, this is DelegateBridgeBase);
                }
            }
            else
            {
                luaEnv.equeueGCAction(luaReference, this is DelegateBridgeBase);
            }
        }

        internal virtual void push(IntPtr L)
        {
            LuaAPI.lua_getref(L, luaReference);
        }

        // Converts this Lua value to T (a delegate type for a function; an array, List or Dictionary for a table).
        public T Cast<T>()
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                push(L);
                T ret = (T)luaEnv.translator.GetObject(L, -1, typeof(T));
                LuaAPI.lua_pop(L, 1);
                return ret;
            }
        }

        public override bool Equals(object o)
        {
            LuaBase other = o as LuaBase;
            if (other == null || other.GetType() != GetType() || other.luaEnv != luaEnv)
                return false;
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                push(L);
                other.push(L);
                bool eq = LuaAPI.lua_rawequal(L, -1, -2);
                LuaAPI.lua_pop(L, 2);
                return eq;
            }
        }

        public override int GetHashCode()
        {
            return luaReference;
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public object this[string field]
        {
            get { return Get<string, object>(field); }
            set { Set(field, value); }
        }

        public object this[object field]
        {
            get { return Get<object, object>(field); }
            set { Set(field, value); }
        }

        public T Get<T>(string key)
        {
            return Get<string, T>(key);
        }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = Get<TKey, TValue>(key);
        }

        // t[key], metamethods included, read as TValue.
        public TValue Get<TKey, TValue>(TKey key)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                ObjectTranslator translator = luaEnv.translator;
                int oldTop = LuaAPI.lua_gettop(L);
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                LuaAPI.lua_getref(L, luaEnv.gettableRef);
                push(L);
                translator.PushAny(L, key);
                if (LuaAPI.lua_pcall(L, 2, 1, errFunc) != 0)
                    luaEnv.ThrowExceptionFromError(oldTop);
                TValue value = (TValue)translator.GetObject(L, -1, typeof(TValue));
                LuaAPI.lua_settop(L, oldTop);
                return value;
            }
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                ObjectTranslator translator = luaEnv.translator;
                int oldTop = LuaAPI.lua_gettop(L);
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                LuaAPI.lua_getref(L, luaEnv.settableRef);
                push(L);
                translator.PushAny(L, key);
                translator.PushAny(L, value);
                if (LuaAPI.lua_pcall(L, 3, 0, errFunc) != 0)
                    luaEnv.ThrowExceptionFromError(oldTop);
                LuaAPI.lua_settop(L, oldTop);
            }
        }

        public bool ContainsKey<TKey>(TKey key)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int oldTop = LuaAPI.lua_gettop(L);
                push(L);
                luaEnv.translator.PushAny(L, key);
                LuaAPI.lua_rawget(L, -2);
                bool has = LuaAPI.lua_type(L, -1) != LuaTypes.LUA_TNIL;
                LuaAPI.lua_settop(L, oldTop);
                return has;
            }
        }

        // Calls action for each pair whose key and value convert to TKey and TValue.
        public void ForEach<TKey, TValue>(Action<TKey, TValue> action)
        {
            List<KeyValuePair<TKey, TValue>> pairs = new List<KeyValuePair<TKey, TValue>>();
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                ObjectTranslator translator = luaEnv.translator;
                int oldTop = LuaAPI.lua_gettop(L);
                push(L);
                LuaAPI.lua_pushnil(L);
                while (LuaAPI.lua_next(L, -2) != 0)
                {
                    if (translator.Assignable(L, -2, typeof(TKey)) && translator.Assignable(L, -1, typeof(TValue)))
                        pairs.Add(new KeyValuePair<TKey, TValue>((TKey)translator.GetObject(L, -2, typeof(TKey)), (TValue)translator.GetObject(L, -1, typeof(TValue))));
                    LuaAPI.lua_pop(L, 1);
                }
                LuaAPI.lua_settop(L, oldTop);
            }
            // The pairs are gathered first and action runs only after the lock is released, so the
            // callback may change the table; xLua calls the action during the lua_next walk.
            foreach (var pair in pairs)
                action(pair.Key, pair.Value);
        }

        public IEnumerable GetKeys()
        {
            List<object> keys = new List<object>();
            ForEach<object, object>((k, v) => keys.Add(k));
            return keys;
        }

        public int Length
        {
            get
            {
                lock (luaEnv.luaEnvLock)
                {
                    IntPtr L = luaEnv.rawL;
                    push(L);
                    int len = LuaAPI.xlua_objlen(L, -1);
                    LuaAPI.lua_pop(L, 1);
                    return len;
                }
            }
        }

        public override string ToString()
        {
            return "table :" + luaReference;
        }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public object[] Call(params object[] args)
        {
            return Call(args, null);
        }

        // Calls the function; returns all results, the first ones read as returnTypes when given.
        public object[] Call(object[] args, Type[] returnTypes)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                ObjectTranslator translator = luaEnv.translator;
                int oldTop = LuaAPI.lua_gettop(L);
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                push(L);
                int nArgs = args == null ? 0 : args.Length;
                for (int i = 0; i < nArgs; i++)
                    translator.PushAny(L, args[i]);
                if (LuaAPI.lua_pcall(L, nArgs, LuaAPI.LUA_MULTRET, errFunc) != 0)
                    luaEnv.ThrowExceptionFromError(oldTop);
                int n = LuaAPI.lua_gettop(L) - errFunc;
                object[] ret = new object[n];
                for (int i = 0; i < n; i++)
                {
                    Type type = returnTypes != null && i < returnTypes.Length ? returnTypes[i] : typeof(object);
                    ret[i] = translator.GetObject(L, errFunc + 1 + i, type);
                }
                LuaAPI.lua_settop(L, oldTop);
                return ret;
            }
        }

        object CallFirst(object[] args)
        {
            object[] ret = Call(args, null);
            return ret.Length > 0 ? ret[0] : null;
        }

        public object Call<T1>(T1 a1)
        {
            return CallFirst(new object[] { a1 });
        }

        public object Call<T1, T2>(T1 a1, T2 a2)
        {
            return CallFirst(new object[] { a1, a2 });
        }

        public object Call<T1, T2, T3>(T1 a1, T2 a2, T3 a3)
        {
            return CallFirst(new object[] { a1, a2, a3 });
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }
}
