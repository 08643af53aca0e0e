/*
 * Declares small shared types for the Lua bridge, the template engine, JSON reading and writing,
 * HTTP callbacks and the update flow: enums, delegate signatures, one struct and one interface.
 * Enum members without an explicit value count up from the previous one. The interface reports an
 * update check through its result, patch download progress, file verification and errors.
 */
using System;
using System.Reflection;
using XLua;
using XPlugin.Data.Json;
using XPlugin.Update;
namespace XLua.LuaDLL
{
    /// <summary>
    /// Follows Lua's C function convention: the function receives the lua_State pointer L and
    /// returns how many results it pushed onto the Lua stack, for example 2 for two return values.
    /// </summary>
    public delegate int lua_CSFunction(System.IntPtr L);
}
namespace XLua.TemplateEngine
{
    
    
    public enum TokenType {
        
        
        Code,
        
        
        Eval,
        
        
        Text,
    }
}
namespace XPlugin.Common
{
    
    // 错误码类型
    public enum ErrorCodeType
    {
        Success = 0, // 成功
        /// <summary>
        /// Members after Success take the next integers, so Tip is 1, Notify 2, Retry 3 and Logout
        /// 4; inserting a member would shift every later value.
        /// </summary>
        Tip, // 提示
        Notify, // 通知，出现弹窗时点击弹窗确认按钮需要发送反馈
        Retry, // 重连
        Logout, // 断线结算
    }
}
namespace XPlugin.Data.Json
{
    // Private types
    
    
    internal enum Condition {
        
        
        InArray,
        
        
        InObject,
        
        
        NotAProperty,
        
        
        Property,
        
        
        Value,
    }
    
    
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    
    
    // Delegates
    
    
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
    
    
    // Private types
    
    
    internal delegate object ImporterFunc(object input);
    
    
    // Delegates
    
    
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
    
    
    // Enums
    
    
    public enum JType {
        
        /// <summary>
        /// None is 0 and therefore default(JType), distinct from Null at 1, so an unset JType does
        /// not mean a JSON null.
        /// </summary>
        None,
        
        Null,
        
        Bool,
        
        Number,
        
        String,
        
        Object,
        
        Array,
    }
    
    
    public enum JsonToken {
        
        None,
        
        ObjectStart,
        
        PropertyName,
        
        ObjectEnd,
        
        ArrayStart,
        
        ArrayEnd,
        
        Int,
        
        Long,
        
        Float,
        
        Double,
        
        String,
        
        Boolean,
        
        Null,
    }
    
    
    // Private types
    
    internal enum ParserToken {
        
        /// <summary>
        /// Starting at 65536 places every member above 65535, the largest char value, so no token
        /// equals a char converted to int; the values run up to Epsilon at 65554.
        /// </summary>
        None = 65536,
        
        Number,
        
        True,
        
        False,
        
        Null,
        
        CharSeq,
        
        Char,
        
        Text,
        
        Object,
        
        ObjectPrime,
        
        Pair,
        
        PairRest,
        
        Array,
        
        ArrayPrime,
        
        Value,
        
        ValueRest,
        
        String,
        
        // Custom parser tokens
        End,
        
        Epsilon,
    }
    
    
    // Private types
    
    internal struct PropertyMetadata {
        /// <summary>
        /// A default PropertyMetadata has null Info and Type and IsField false, so IsField alone
        /// cannot show whether an entry was filled in.
        /// </summary>
        public System.Reflection.MemberInfo Info;
        
        public bool IsField;
        
        public System.Type Type;
    }
}
namespace XPlugin.Http
{
    public delegate void OnHttpResponse(string error, UnityEngine.WWW www);
    
    public delegate void OnProgress(float progress);
}
namespace XPlugin.Update
{
    // 更新方式
    public enum UpdateType
    {
        NoUpdate = 0, // 没有更新
        /// <summary>
        /// Counts up from NoUpdate's explicit 0, so MainPak is 1 and Patch is 2.
        /// </summary>
        MainPak, // 主包更新
        Patch, // 补丁升级
    }
    
    // 更新监听回调借口
    public interface IUpdateListener
    {
        // 无更新可用
        void OnPassUpdate(JObject info);

        // 检测到主包更新
        void OnFindMainUpdate(string info);

        // 检测到补丁升级
        void OnFindPatchUpdate(string info, float size);

        // 补丁下载进度
        void OnPatchDownloadProgress(string patchName, float currentProgress, int currentPatch, int totalPatch);

        // 补丁下载失败
        void OnPatchDownloadFail(string error);

        // 补丁下载完成
        void OnPatchDownloadFinish();

        // 文件校验开始
        void OnVerifyStart();

        // 文件校验失败
        void OnVerifyFail();

        // 文件校验成功
        void OnVerifySuccess();

        // 热更异常
        void OnError(XPlugin.Common.ErrorCode code);
    }
}
