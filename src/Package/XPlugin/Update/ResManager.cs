namespace XPlugin.Update
{
    // 资源管理器：游戏只在热修复委托签名里用到这个类型，资源加载走 UResources
    public class ResManager
    {
    }
}
