namespace GameClient
{
    public partial class Client
    {
        private static Broadcast broadcast;
        /// <summary>
        /// 系统广播：登陆游戏服务器、模块初始化后创建
        /// </summary>
        public static Broadcast Broadcast
        {
            get { return broadcast; }
        }
    }
}
