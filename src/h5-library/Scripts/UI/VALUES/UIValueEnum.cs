namespace UI {
	//地图名称
	public enum YuanName {
		yuanquan_kuosan,
		yuanquan_kuosan_menu,
		yuanquan_kuosan_bgmenu
	}
	
	//对话框按钮类型
	public enum ActionButtonType{
		OK,
		NO
	}
	
	//声音名称
	public enum AudioName{
		None,
		Music_Menu,						//菜单音乐
		Music_Campaign,					//战斗音乐
		Music_Arena,					//竞技场战斗
		Audio_Normal_Button,			//所有按钮点击音效
		Audio_Adventure_Fail,			//历练战斗失败
		Audio_Adventure_Win,			//历练战斗胜利
		Movie_Dud,						//CG音乐
		Audio_Show_Dialog,				//弹出框弹出
		Audio_Close_Dialog,				//弹出框关闭
		Audio_Open_Chest,				//开宝箱
		Audio_Ranking_Up,				//排名上升
		Audio_Rating_Up,				//评价上升
		Audio_Sale_Buy,					//折扣物品打折
		Audio_Show_Details_Tip,
		Audio_Show_Fireworks,			//抽卡的时候开始
		Audio_Show_Func_Tip,			//功能解锁音乐
		Audio_Show_Lock_Tip,
		Audio_Start_Fight,				//开始冒险战斗
		Audio_Team_Up,					//出手效果
		Audio_Click_Hero,				//点击头像
		Audio_Equipment,				//装备效果
		Audio_Exp_Up,					//英雄经验增加
		Audio_Get_Item,					//抽卡结束
		Audio_Get_Reward,				//获得奖励
		Audio_Change_Page,				//切换标签页
		Audio_Over_Star,				//等级升星
		Audio_Show_Boss,				//显示boss
		Audio_Melee_Start,				//战斗开始
		Audio_Store_Buy,				//打开商店按钮
		Audio_Open_Normal,				//打开普通抽卡
		Audio_Open_Store,				//打开商店抽卡
		Audio_Open_Trial,				//打开试炼抽卡
		Audio_Open_Bag,					//打开背包界面
	}
	
	//声音状态
	public enum AudioState{
		Stop, Play, Pause
	}
	
	//帮助ID
	public enum HelpName {
		StoryLeftDialog,
		StoryRightDialog,
		HelpCricleTip,	
		HelpShield,
		GuideLeftDialog,
		GuideRightDialog,
		DarkHoleTip,
		MovieBoard,
		HelpFingerSlide,
		HelpSpecialTip,
		StoryGuideLeftDialog,
		StoryGuideRightDialog,
		HelpFingerAndCircleTip,
		HelpFingerTip,
		HelpTapCollider,
		/// <summary>
		/// None is declared last, so it equals 15, and default(HelpName) is StoryLeftDialog, not
		/// None.
		/// </summary>
		None,
	}
	
	//教学指示类型
	public enum HelpType{
		StoryLeft,
		StoryRight,
		MenuGuideLeft,
		MenuGuideRight,
		PlayGuideLeft,
		PlayGuideRight,
		Shield,
		Movie,
		SpecialTipLeft,
		SpecialTipRight,
		GuideButton,
		StoryGuideLeft,
		StoryGuideRight,
		MenuParentGuideLeft,
		MenuParentGuideRight,
		MoveGuideLeft,
		MoveGuideRight,
		PlayGuideNoDialog,
		MoveGuideNoDialog,
		ClickObject,
		GuideShow,
		/// <summary>
		/// None is last here as well, so it is 21 and an unset HelpType reads as StoryLeft.
		/// </summary>
		None
	}
	
	//登陆界面类型
	public enum LoadType{
		Login, SelectServer, 
		LoadingBar, Loading, GameNotice, HomePage,
		UpdateNotice, UpdatePregress, RetryTip, ExitTip, WaitingTip, ErrorTip,
		ServerList, Notice, StartGame,
		SDKLogin,
		SDKSelectLogin,
		Init,
		/// <summary>
		/// None is last here too, so the default LoadType is Login.
		/// </summary>
		None
	}
		
	//登陆界面类型
	public enum LoginType{
		Login,
		Register
	}
	
	//场景名称
	public enum SceneName {
		None, 				//无场景
		MenuScene, 	//菜单场景
		MenuBGScene,		//菜单的背景场景
		EmptyScene	//首场景
	}
		
	//提示类型
	public enum TipType {
		None,					//没有任何提示
		Notice,					//有阻断特效
		Waiting, 				//只有菊花
		Logo,					//品牌
		MsgTip,					//特效结束自动消失
		BroadcastTip,			//视频结束回调
		AdDialog				//整个版本广告页面
	}

    //右上角的按钮特效
    public enum TopRightButtonEffect
    {
        None,					//无特效
        Open,					//出现
        Close,					//消失
        InitOpen,				//初始化显示出现
        InitClose               //初始化显示消失
    }
		
	//回退的类型
	public enum UIBackType{
		Retry,		//重试
		Next,		//下一个
		Back,		//返回
		Main		//主界面
	}
	
	//排行榜类型
	public enum UIRankingType{
		Arena,		//竞技场排行
		Melee,		//巅峰对决
		Guild,		//公会排行
		WorldBoss,	//世界boss
		Campaign,	//战役排行
		Level,		//等级排行
        /// <summary>
        /// Arena through Level take 0 to 5 implicitly. Artifact is pinned at 7, which leaves 6
        /// unused, and None at 100 stays clear of later additions. Keep these numbers if rankings
        /// are stored or sent as integers.
        /// </summary>
        Artifact = 7,   //神器
		None = 100
	}
	
	//战斗英雄信息
	[System.Serializable] public struct BattleHeroInfo{
		/// <summary>
		/// Copied by value, but the fields are component references, so every copy points at the
		/// same widgets.
		/// </summary>
		public Game.HUDProgressBase heroHP;
		public UILabel labHeroLevel;
		public UISprite sprHeroIcon;
		public UISprite sprHeroFrame;
	}
}
