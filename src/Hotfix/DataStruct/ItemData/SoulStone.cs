/*
 * Soul stone item whose rating comes from the two ID digits after the fifth, or is 1 for IDs of
 * five digits or fewer.
 */
using XPlugin.Security;
using XPlugin.Data.Json;


namespace GameClient
{
    public class SoulStone : ItemData
    {
        /// <summary>
        /// Hero is not set by the constructor, so it must be assigned before HasHighRatingHero is
        /// read.
        /// </summary>
        public HeroData Hero;
        public int HeroRating;

        public SoulStone(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
            string subString = this.ID.ToString();
            if (subString.Length <= 5)
            {
                HeroRating = 1;
            }
            else
            {
                subString = subString.Substring(5, 2);
                HeroRating = int.Parse(subString);
            }
        }

        public bool HasHighRatingHero
        {
            get
            {
                return this.Hero.MyInfo == null ? false : this.Hero.MyInfo.Rating >= this.HeroRating;
            }
        }
    }
}
