/*
 * Groups a hero list into per-career lists, seeding every career from Client.Hero so that careers
 * with no heroes still get an empty list.
 */
using System.Collections.Generic;

namespace GameClient
{
    public static class HeroInfoListExt
    {
        /// <summary>
        /// 按职业分组英雄：每个职业都有一项（没有英雄时为空列表）
        /// </summary>
        public static Dictionary<CareerData, List<HeroInfo>> SplitByCareer(this List<HeroInfo> heros)
        {
            var result = new Dictionary<CareerData, List<HeroInfo>>();
            foreach (var career in Client.Hero.GetAllCareers())
            {
                result[career] = new List<HeroInfo>();
            }
            foreach (var hero in heros)
            {
                var career = hero.Data.Career;
                // Heroes without a career are left out of every group.
                if (career == null)
                {
                    continue;
                }
                List<HeroInfo> list;
                // A career missing from the seeded set still gets its own list here instead of
                // being dropped.
                if (!result.TryGetValue(career, out list))
                {
                    list = new List<HeroInfo>();
                    result.Add(career, list);
                }
                list.Add(hero);
            }
            return result;
        }
    }
}
