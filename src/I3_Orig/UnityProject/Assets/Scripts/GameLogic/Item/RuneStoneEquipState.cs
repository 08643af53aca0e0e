/*
 * Enums for an item's equip state and enchant state. Renaming an equip member changes the sprite
 * name built from it.
 */
namespace GameClient
{
    /// <summary>
    /// 装备穿戴状态（名字用于拼精灵名 Text_<状态>）
    /// </summary>
    public enum RuneStoneEquipState
    {
        /// <summary>
        /// Spelled as it stands, since the name feeds into the sprite name.
        /// </summary>
        Equiped,
        CanEquip,
        RequireLevel,
        CanBeFused,
        CanBeFusedRequireLevel,
        NotHave,
        NotInType,
    }

    /// <summary>
    /// 装备附魔状态
    /// </summary>
    public enum RuneStoneIntensifyState
    {
        OK,
        CanNotIntensify,
        NoQualification,
        AlreadyMaxLevel,
        ExpFull,
        MatNotUsed,
        MatUsedOut,
        NoGold,
    }
}
