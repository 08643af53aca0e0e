/*
 * Holds the class filter value that means show heroes of every class.
 */
namespace UI
{
    /// <summary>
    /// 英雄列表显示的职业（UIInfo.ShowHeroClass），0为全部
    /// </summary>
    public static class HeroClassType
    {
        public const int All = 0;
    }
}
