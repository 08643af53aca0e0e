namespace Game
{
    /// <summary>
    /// 资源对象的加载方式
    /// </summary>
    public enum ResObjectType
    {
        HUD,
        Effect,
        ResLoad,
    }
}
