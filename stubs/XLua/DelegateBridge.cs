// Replacement for xLua's runtime: DelegateBridgeBase and the runtime part of DelegateBridge, which turn a Lua function into a delegate of any type.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public abstract class DelegateBridgeBase : LuaBase
    {
        protected int errorFuncRef;
        readonly Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate>();

        protected DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
            errorFuncRef = luaenv.errorFuncRef;
        }

        // generated __Gen_Delegate_ImpN methods of this bridge, by signature
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> impsByBridgeType = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        static string Signature(Type returnType, ParameterInfo[] ps)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(returnType.FullName ?? returnType.Name);
            foreach (ParameterInfo p in ps)
                sb.Append(',').Append(p.ParameterType.FullName ?? p.ParameterType.Name).Append(p.IsOut ? "!" : "");
            return sb.ToString();
        }

        MethodInfo FindImp(MethodInfo invoke)
        {
            Dictionary<string, MethodInfo> imps;
            lock (impsByBridgeType)
            {
                if (!impsByBridgeType.TryGetValue(GetType(), out imps))
                {
                    imps = new Dictionary<string, MethodInfo>();
                    foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    {
                        if (m.Name.StartsWith("__Gen_Delegate_Imp"))
                            imps[Signature(m.ReturnType, m.GetParameters())] = m;
                    }
                    impsByBridgeType[GetType()] = imps;
                }
            }
            MethodInfo imp;
            imps.TryGetValue(Signature(invoke.ReturnType, invoke.GetParameters()), out imp);
            return imp;
        }

        // A delegate of the given type calling this Lua function: the generated method of the same
        // signature when there is one, otherwise one built at runtime.
        public virtual Delegate GetDelegateByType(Type type)
        {
            Delegate d;
            if (delegates.TryGetValue(type, out d))
                return d;
            MethodInfo invoke = type.GetMethod("Invoke");
            MethodInfo imp = FindImp(invoke);
            // xLua's base GetDelegateByType returns null and leaves matching to the generated
            // override. This stub compiles a delegate at runtime whenever no __Gen_Delegate_Imp
            // method has the same signature.
            d = imp != null ? Delegate.CreateDelegate(type, this, imp) : BuildDelegate(type, invoke);
            delegates[type] = d;
            return d;
        }

        // (args) => { var r = InvokeLua(inArgs, retTypes); outs = r[...]; return (TRet)r[0]; }
        Delegate BuildDelegate(Type type, MethodInfo invoke)
        {
            ParameterInfo[] ps = invoke.GetParameters();
            ParameterExpression[] pexps = new ParameterExpression[ps.Length];
            List<Expression> inArgs = new List<Expression>();
            List<Type> retTypes = new List<Type>();
            List<int> byRefs = new List<int>();
            bool hasRet = invoke.ReturnType != typeof(void);
            if (hasRet)
                retTypes.Add(invoke.ReturnType);
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                pexps[i] = Expression.Parameter(pt, ps[i].Name);
                if (!(pt.IsByRef && ps[i].IsOut))
                    inArgs.Add(Expression.Convert(pexps[i], typeof(object)));
                if (pt.IsByRef)
                {
                    byRefs.Add(i);
                    retTypes.Add(pt.GetElementType());
                }
            }
            ParameterExpression res = Expression.Variable(typeof(object[]), "res");
            List<Expression> body = new List<Expression>();
            MethodInfo invokeLua = typeof(DelegateBridgeBase).GetMethod("InvokeLua", BindingFlags.Instance | BindingFlags.NonPublic);
            body.Add(Expression.Assign(res, Expression.Call(Expression.Constant(this), invokeLua,
                Expression.NewArrayInit(typeof(object), inArgs), Expression.Constant(retTypes.ToArray()))));
            int k = hasRet ? 1 : 0;
            foreach (int i in byRefs)
            {
                body.Add(Expression.Assign(pexps[i], Expression.Convert(Expression.ArrayIndex(res, Expression.Constant(k)), ps[i].ParameterType.GetElementType())));
                k++;
            }
            if (hasRet)
                body.Add(Expression.Convert(Expression.ArrayIndex(res, Expression.Constant(0)), invoke.ReturnType));
            else
                body.Add(Expression.Empty());
            return Expression.Lambda(type, Expression.Block(new[] { res }, body), pexps).Compile();
        }

        // Calls the Lua function with args; returns its first retTypes.Length results read as those types.
        internal object[] InvokeLua(object[] args, Type[] retTypes)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                foreach (object arg in args)
                    translator.PushAny(L, arg);
                int error = LuaAPI.lua_pcall(L, args.Length, retTypes.Length, errFunc);
                if (error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                object[] ret = new object[retTypes.Length];
                for (int i = 0; i < retTypes.Length; i++)
                    ret[i] = translator.GetObject(L, errFunc + 1 + i, retTypes[i]);
                LuaAPI.lua_settop(L, errFunc - 1);
                return ret;
            }
        }
    }

    public partial class DelegateBridge : DelegateBridgeBase
    {
        public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }
    }
}
