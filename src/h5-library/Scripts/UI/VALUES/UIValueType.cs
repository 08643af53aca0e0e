/*
 * Declares UI value types: an interface that hands out a player, a guild and a ranking string, a
 * parameterless int callback, and enums for call counts, diamond panel modes, entrances, list item
 * kinds, fight classes and tags, skill slots, play timing and direction. None of these types holds
 * logic. Enum members without explicit values are numbered from zero in declaration order.
 */
using UnityEngine;

namespace UI {
	/// <summary>
	/// An implementer must supply both info objects and a ranking string; the interface sets no
	/// rule on whether Player or Guild may be null.
	/// </summary>
	public interface ILeader {
		GameClient.PlayerInfo Player { get; }
		GameClient.GuildInfo Guild { get; }
		string GetRankingText();
	}

	/// <summary>
	/// Takes no input and returns an int; any method group or lambda of exactly that shape can be
	/// assigned to it.
	/// </summary>
	public delegate int ArtifactCountFunc();

	//抽卡类型
	public enum AltarCallType{
		/// <summary>
		/// Call1 is 0 and Call10 is 1, the same numbers as LimitHeroCallType, though the two are
		/// distinct types and need a cast between them.
		/// </summary>
		Call1, Call10
	}

	//钻石面板显示类型
	public enum DiamondDialogShowType {
		Diamond,
		Package
	}

	//入口类型
	public enum EntranceType {
		/// <summary>
		/// None is 0, so it is the value of any EntranceType field left unassigned.
		/// </summary>
		None,
		Adventure,
		Arena,
		Altar,
		Guild,
		Trial,
		Expedition,
		Mail,
		Announcement,
		Melee,
		Store,
		Enchant,
		Treasere,
		Rank,
		GuildPVP,
		WorldBoss,
		Conquest,
		Mercenary,
		Glory,
		Mine
	}
	
	//列表类型名称
	[System.Serializable]
	public enum ListItemName{
		/// <summary>
		/// Members are numbered implicitly from None = 0, and Unity stores a serialized enum field
		/// as its integer. Inserting a name mid-list therefore shifts every later value, while
		/// appending after WorldBossRankItemSimple keeps stored values stable.
		/// </summary>
		None, 
		DropItemIcon,
		EnemyItemIcon,
		GuildRaidsItem,
		FightFlyHeroIcon,
		HeroIconItem,
		HeroInfoItem,
		PackageItem,
		SectionItem,
		TrialsLevelItem,
		UserMercenaryItem,
		SplitLine,
		HeadIconItem, 
		HeroLvUpItem, 
		StoreItem,
		ServerSectionItem,
		FightHeroItem,
		ArenaLogItem,
		AlchemyItem,
		SweepIconItem,
		SweepItem,
		ArenaRankingItem,
		SignInItem,
		AltarGoodsItem,
		TaskListItem,
		MailListItem,
		CommonItemIcon,
		CommonCoinIcon,
		DiamondItem,
		MeleePVPHeroListItem,
		MeleePVPTeamListItem,
		GuildInfoListItem,
		GuildMemberItem,
		GuildApplyRecordItem,
		GuildMemberManageItem,
		AnnouncementItem,
		VictoryGoodsItem,
		MeleePVPPhraseListItem,
		MeleePVPRoomChatListItem,
		MeleePVPListItem,
		MeleePVPFightListItem,
		VIPInfoItem,
		MeleePVPLogItem,
		CommonItemListItem,
		EnchantHeroItem,
		EnchantListItem,
		MeleePVPRankingItem,
		GuildRankingItem,
		ChatItem,
		ValueUpTipItem,
		SellGoldItem,
		RewardListItem,
		CommonRewardItem,
		ChatPlayerItem,
		ChatPersonalItem,
		GuideListItem,
		WorldBossHeroListItem,
		WorldBossRankItem,
		FriendListItem,
		FriendRequestListItem,
		FriendFindListItem,
		WorldBossBuffItem,
		GuildLogItem,
		AnnouncementTaskItem,
		AnnounceIconItem,
		WorldBossTeamListItem,
		DamageLeftItem,
		DamageRightItem,
		PlayerRankingItem,
		AltarIconItem,
		MercenaryHeroListItem,
		MercenaryTeamListItem,
		ExchangeTaskItem,
		ComboSkillListItem,
		GloryRankingItem,
		GloryItem,
		GloryLogItem,
		EvilArenaBuffItem,
		ActivityItem,
		SpecialSellItem,
		SpecileSellTaskItem,
		SpecileSellIconItem,
		LimitHrRankTipItem,
		LimitHrRankItem,
		GuildAcrossGuildInfoItem,
		GuildAcrossPlayerInfoItem,
		GuildAcrossJoinPlayerItem,
		GuildAcrossJoinGuildInfoItem,
		GuildAcrossLogItem,
		GuildAcrossGuildRankItem,
		GuildAcrossPlayerRankItem,
		MineLogItem,
		GameNoticeItem,
		ArtifactBoardSelectItem,
		ArtifactBoardEatItem,
		DiscardedTalentListItem,
		ActivityShopTitleItem,
		ActivityShopItem,
		GiftItem,
		GiftBuyItem,
		GiftLogItem,
		GetGiftItem,
		SendGiftItem,
		SendArtifactItem,
		ArtifactRankingItem,
		CarnivalItem,
		GiftPackageItem,
		QuickWordsItem,
		BuffIconItem,
		ActivityPackageItem,
		SpecileSellExchangTaskItem,
		HeroJudgeItem,
        SocialInviteRewardItem,
        WorldBossRankItemSimple
	}
	
	//战斗类型
	public enum FightPrepareClass{
		/// <summary>
		/// None is 0 and the rest follow implicitly, so MineDefence ends at 10.
		/// </summary>
		None,			//普通战斗
		Adventure,		//冒险战斗
		ArenaDefence,	//竞技场防守
		ArenaBattle,	//竞技场战斗
		Trials,			//试炼战斗
		WorldBoss,		//世界Boss战斗
		Conquest,		//征战
		Glory,			//荣耀之战
		GuildAcrossDefence,//公会争霸防守
		Mine,			//采矿
		MineDefence,		//采矿防守
	}

	[System.Serializable]
	public enum FightPrepareTagType {
		All = 0,								//全部
		Career = 1,								//职业
        /// <summary>
        /// This is the only negative member. At -1 it stays apart from All at 0 and Career at 1, so
        /// a test for a non-negative tag leaves it out.
        /// </summary>
        Merrcenary = -1,							//佣兵
    }
	
	//技能类型
	[System.Serializable]
	public enum SkillType {
		/// <summary>
		/// Values run explicitly from 0 to 4, so an integer slot casts straight to a member; for
		/// example, (SkillType)3 gives Team.
		/// </summary>
		Leader = 0,		//队长技能
		Suite1 = 1,		//配合技能1
		Suite2 = 2,		//配合技能2
		Team = 3,		//队伍技能
		Artifact = 4,		//神器技能
	}



    //抽卡类型
    public enum LimitHeroCallType
    {
        Call1, Call10
    }
		
	//播放时间
	public enum PlayOn {
		/// <summary>
		/// OnStart is 0 and OnEnable is 1; the names echo Unity message names, but the enum itself
		/// triggers nothing.
		/// </summary>
		OnStart,		//在开始的时候播放
		OnEnable,		//显示时播放
	}
	
	//方向
	[System.Serializable]
	public enum NextType {
		/// <summary>
		/// left is 0 and right is 1.
		/// </summary>
		left, right
	}
}
