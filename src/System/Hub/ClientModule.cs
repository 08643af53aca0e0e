using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 客户端模块基类：挂在Client对象上，由Client按顺序初始化和重置
    /// </summary>
    public class ClientModule : MonoBehaviour
    {
        /// <summary>
        /// 读取配置表
        /// </summary>
        public virtual void InitData(DbAccess db)
        {
        }

        /// <summary>
        /// 读取登陆数据
        /// </summary>
        public virtual void InitInfo(JObject json)
        {
        }

        /// <summary>
        /// 全部模块初始化完成
        /// </summary>
        public virtual void InitEnd()
        {
        }

        /// <summary>
        /// 清除登陆数据
        /// </summary>
        public virtual void ResetInfo()
        {
        }

        /// <summary>
        /// 清除配置数据
        /// </summary>
        public virtual void ResetData()
        {
        }
    }
}
