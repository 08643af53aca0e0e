/*
 * Panel for the limited-hero summon activity. On enable it takes Client.LimitHero.limitHeroInfo,
 * fills the gem, score, cost and tip labels, and starts the reward list, rank list and box-state
 * refreshes. Update redraws the countdown every frame. The buy buttons pass CheckIsBuy, then call
 * info.Call_1 or info.Call_10; on success they store the result in ShowRewardList and CallType,
 * refresh the panel and open the LimitHrShow dialog. While enabled, the panel also listens to
 * MainNGUIController.OnBack and refreshes the gem count and rank when the player comes back to
 * this menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameClient;

namespace UI {
	public class LimitHeroBoard : UnityEngine.MonoBehaviour {
		
		/// <summary>
		/// Set only after a successful summon, just before the result dialog opens.
		/// </summary>
		private LimitHeroCallType callType; //记录上次召唤的类型
		private List<RewardItemInfo> showRewardList = new List<RewardItemInfo>(); //展示的数据列表

		/// <summary>
		/// Set in Awake to the most recently awoken board.
		/// </summary>
		public static LimitHeroBoard instance;
		
		public UITexture uiImgShow;		//界面显示图片

		public UILabel txtTitle;		//显示标题
		public UILabel txtLeftTimeDesc;		//剩余时间描述
		public UILabel txtLeftDay;		//剩余天数
		public UILabel txtLeftTime;		//剩余时间
		public AdvenceListContent RewardList; //奖品列表
		public AdvenceListContent RankList;	//字母匣子内的排名

		public UILabel txtMyRank;		//我的排名
		public UILabel txtMyScore;		//我的积分
		public UILabel txtMyGemCount;	//我的字母匣子数量
		public UILabel txtOnceCost;		//召唤1次的字母匣子消耗
		public UILabel txtTenCost;		//召唤10次的字母匣子消耗
		public UILabel txtTenCostTip;		//召唤10次的额外提示

		public LimitHrBoxReward boxReward;	//宝箱信息
	
		private LimitHeroInfo info;
		public LimitHeroCallType CallType { get { return callType; } }
		public List<RewardItemInfo> ShowRewardList {
			get{ return showRewardList; } 
			// The setter empties the old list before replacing the reference, so anyone still
			// holding the previous list sees it cleared.
			set{ showRewardList.Clear(); showRewardList = value; }
		}

		/// <summary>
		/// Plays the normal button sound only when isAudio is true.
		/// </summary>
		public static void ShowAudio(bool isAudio){
			if(isAudio){ 
				AudioController.Instance.SetAudio (AudioName.Audio_Normal_Button, false, AudioState.Play); 	
			}
		}

		void Awake() {
			instance = this;
		}

		void Update() {
			UpdateLeftTime();
		}

		/// <summary>
		/// info is read again on every enable. The OnBack subscription is removed in OnDisable, so
		/// a hidden panel does not keep reacting to navigation.
		/// </summary>
		void OnEnable() {
			info = Client.LimitHero.limitHeroInfo;
			SetData();
			MainNGUIController.Instance.OnBack += OnBack;
		}

		void OnDisable() {
			MainNGUIController.Instance.OnBack -= OnBack;
		}
		
		void OnBack(MainNGUIType last, MainNGUIType now)
		{
			// Refreshes only when the navigation target is the LimitHero menu.
			if (now.menu == MenuType.LimitHero)
			{
				txtMyGemCount.text = Client.Me.Gem.Amount.ToString();
				//更新排名列表
				SetRankList();
			}
		}
	
		/// <summary>
		/// Sets the gem count and reward list right away. The rank list and box state come from
		/// requests whose callbacks fill the UI later.
		/// </summary>
		public void UpdateInfo() {
			txtMyGemCount.text = Client.Me.Gem.Amount.ToString();

			//更新奖励列表
			SetRankItemsLoopList();

			//更新排名列表
			SetRankList();

			//更新包裹状态
			UpdatePackageState();
		}

		public void SetData() {
			// Without activity info, the panel leaves its labels unchanged.
			if(info == null){ return; }

			//显示字母匣子的数量
			txtMyGemCount.text = Client.Me.Gem.Amount.ToString();

			//显示个人积分
			txtMyScore.text = info.MyScore.ToString();

			//显示宝箱信息
			boxReward.UpdateInfo();

			UpdateInfo();

			//显示召唤1次，召唤10次的消耗
			txtOnceCost.text = info.OnceCost.ToString();
			txtTenCost.text = info.TenCost.ToString();

			//召唤10次额外提示
			txtTenCostTip.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(info.TenCostTip));
			// When the tip is null or empty, its parent is hidden, so the whole tip area
			// disappears.
			txtTenCostTip.text = info.TenCostTip;	
		}

		public void SetRankList(){
			// The rank list is replaced only on success, but the rank and score labels are set
			// either way. A MyRank of 0 or less shows "未上榜"; a MyRank of 5 shows "5".
			info.GetLimitHeroRank((ret) => {
				if (ret) {
					var dataList = new List<object>();
					for (int i = 0; i < info.ScoreRank.Count; ++i) {
						dataList.Add(info.ScoreRank[i]);
					}
					RankList.setData(dataList, false);
				}
				txtMyRank.text = 0 < info.MyRank ? info.MyRank.ToString() : "未上榜";
				txtMyScore.text = info.MyScore.ToString();
			});
		}

		//更新宝箱奖励的领取状态
		public void UpdatePackageState() {
			info.GetPackageRewardState((ret) => {
				// The box items are refreshed only when the state request succeeds.
				if(ret){ boxReward.UpdateRewardItems(); }
			});
		}

		//set loop list
		void SetRankItemsLoopList()
		{
			// Copied into a List<object> because setData takes a list of objects.
			List<object> ranks = new List<object>();
			var rankData = info.RankItems;
			foreach (var data in rankData)
			{
				ranks.Add(data);
			}
			RewardList.setData(ranks, false);
		}

		//更新left time
		public void UpdateLeftTime() {
			// There are four states: before the start, count down to the start; EndTime 0, show a
			// permanent activity; before the end, count down to the end; otherwise, show that the
			// activity has ended. The EndTime 0 check comes before the end-time check, so a
			// permanent activity never shows as ended. The labels are only shown or hidden when
			// their state changes.
			if (Client.System.NowTimeStamp < info.StartTime) {
				txtLeftTimeDesc.text = "活动开始时间：";
				txtLeftDay.text = GetLeftDay().ToString ();
				txtLeftTime.text = "天 "+GetLeftTime();
				if (txtLeftDay.gameObject.activeSelf == false) {
					txtLeftDay.gameObject.SetActive (true);
					txtLeftTime.gameObject.SetActive (true);
				}
			} 
			else if(info.EndTime == 0) {
				txtLeftTimeDesc.text = "永久活动";
				if (txtLeftDay.gameObject.activeSelf == true) {
					txtLeftDay.gameObject.SetActive (false);
					txtLeftTime.gameObject.SetActive (false);
				}
			} 
			else if (Client.System.NowTimeStamp < info.EndTime) {
				txtLeftTimeDesc.text = "活动结束时间：";
				txtLeftDay.text = GetLeftDay ().ToString ();
				txtLeftTime.text = "天 " + GetLeftTime ();
				if (txtLeftDay.gameObject.activeSelf == false) {
					txtLeftDay.gameObject.SetActive (true);
					txtLeftTime.gameObject.SetActive (true);
				}
			} 
			else {
				txtLeftTimeDesc.text = "活动已结束";
				if (txtLeftDay.gameObject.activeSelf == true) {
					txtLeftDay.gameObject.SetActive (false);
					txtLeftTime.gameObject.SetActive (false);
				}
			}
		}

		//计算剩余天数
		private int GetLeftDay() {
			int leftDay = 0;
			if (Client.System.NowTimeStamp < info.StartTime) {
				// Timestamps are taken as seconds. For example, 200000 seconds left gives 2 days,
				// and GetLeftTime shows the remaining 27200 seconds as 07:33:20.
				TimeSpan sp = TimeSpan.FromSeconds (info.StartTime - Client.System.NowTimeStamp);
				leftDay = sp.Days;
			} 
			else if(info.EndTime != 0){
				TimeSpan sp = TimeSpan.FromSeconds (info.EndTime - Client.System.NowTimeStamp);
				leftDay = sp.Days;
			}
			return leftDay;
		}

		//更新剩余時間
		private string GetLeftTime() {
			// Stays empty for a permanent activity.
			string leftTime = string.Empty;
			if (Client.System.NowTimeStamp < info.StartTime) {
				TimeSpan sp = TimeSpan.FromSeconds (info.StartTime - Client.System.NowTimeStamp);
				leftTime = sp.Hours.ToString ("00") + ":" +
					sp.Minutes.ToString("00") + ":" + 
					sp.Seconds.ToString ("00");
			} 
			else if(info.EndTime != 0){
				TimeSpan sp = TimeSpan.FromSeconds (info.EndTime - Client.System.NowTimeStamp);
				leftTime = sp.Hours.ToString ("00") + ":" +
				sp.Minutes.ToString("00") + ":" + 
				sp.Seconds.ToString ("00");
			}
			return leftTime;
		}

		public void BtnBuyOne() {
			// On failure, CheckIsBuy has already shown its own tip.
			if(!CheckIsBuy(LimitHeroCallType.Call1)){ return; }
			info.Call_1((ret,data) => {
				if(ret){
					var rewardData = new List<RewardItemInfo>();
					// The single reward is wrapped in a list, so the result dialog handles one and
					// ten summons the same way.
					rewardData.Add(data);
					ShowRewardList = rewardData;
					// CallType is set before the dialog opens, so the dialog can read which summon
					// produced the list.
					callType = LimitHeroCallType.Call1;
					UpdateInfo();
					DialogRootController.instance.ShowDialog(DialogType.LimitHrShow, false);
				}else{
					// A failed call shows the broadcast tip; CheckIsBuy hides it again before the
					// next attempt.
					BroadcastTip.ins.gameObject.SetActive(true);
				}
			});
		}

		public void BtnBuyTen() {
			if(!CheckIsBuy(LimitHeroCallType.Call10)){ return; }
			info.Call_10((ret,data) => {
				if(ret){
					ShowRewardList = data;
					callType = LimitHeroCallType.Call10;
					UpdateInfo();
					DialogRootController.instance.ShowDialog(DialogType.LimitHrShow, false);
				}else{
					BroadcastTip.ins.gameObject.SetActive(true);
				}
			});
		}

		public bool CheckIsBuy(LimitHeroCallType callType) {
			// When the activity is not running, IsOver chooses between the not-started message and
			// the ended message.
			if(!info.IsDoing){
				if(!info.IsOver){
					DialogRootController.instance.ShowTipDialog("活动开始后才可以购买哦");
					return false;
				}else{
					DialogRootController.instance.ShowTipDialog("活动已经结束，如有积分奖励请尽快领取哦");
					return false;
				}
			}
			// Every type other than Call1 is checked against CanCall_10.
			if(callType == LimitHeroCallType.Call1){
				if(!info.CanCall_1){
					DialogRootController.instance.ShowTipDialog("您的"+Client.Me.Gem.Data.Name+"数目不足，无法召唤");
					return false; 
				}
			}else{
				if(!info.CanCall_10){ 
					DialogRootController.instance.ShowTipDialog("您的"+Client.Me.Gem.Data.Name+"数目不足，无法召唤");
					return false; 
				}
			}
			BroadcastTip.ins.gameObject.SetActive(false);
			return true;
		}
	}
}
