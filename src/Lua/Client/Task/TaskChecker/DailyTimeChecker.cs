using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class DailyTimeChecker:TaskChecker
	{
		private int showTime;
		private int startTime;
		private int endTime;
		private static __Gen_Hotfix_Delegate0 _c__Hitfix0_ctor;
		public DailyTimeChecker()
		{
			if (_c__Hitfix0_ctor != null){ _c__Hitfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate4 __Hitfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hitfix0_get_TaskProgress != null){ return (int)__Hitfix0_get_TaskProgress.Invoke(this);}
				int hour = Client.System.NowTime.Hour;
				return hour >= startTime && hour < endTime ? 1 : 0;
			}
		}
		
		private static __Gen_Hotfix_Delegate8 __Hitfix0_get_ProgressStr;
		public override string ProgressStr
		{
			get{ 
			if (__Hitfix0_get_ProgressStr != null){ return (string)__Hitfix0_get_ProgressStr.Invoke(this);}
				if (TaskProgress >= TaskGoal)
					return "可领取";
				else
					return "时间未到";
			}
		}
		
		private static __Gen_Hotfix_Delegate11 __Hitfix0_IsShow;
		public override bool IsShow (TaskInfo taskInfo)
		{
			if (__Hitfix0_IsShow != null){ return (bool)__Hitfix0_IsShow.Invoke(this,taskInfo);}
			if(base.IsShow(taskInfo))
			{
				int hour = Client.System.NowTime.Hour;
				return hour >= showTime && hour < endTime;
			}
			return false;
		}
		
		private static __Gen_Hotfix_Delegate9 __Hitfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hitfix0_SetTaskParam != null){ __Hitfix0_SetTaskParam(this,paramStr);return; }
			var paramArr = paramStr.Split("|".ToCharArray());
			showTime = int.Parse(paramArr[0]);
			startTime = int.Parse(paramArr[1]);
			endTime = int.Parse(paramArr[2]);
		}
		
		private static __Gen_Hotfix_Delegate0 __Hitfix0_OnEnable;
		protected override void OnEnable ()
		{
			if (__Hitfix0_OnEnable != null){ __Hitfix0_OnEnable(this);return; }
			Client.Timer.AddUpdateTimer(2, Update);
		}
		
		private static __Gen_Hotfix_Delegate0 __Hitfix0_OnDisable;
		protected override void OnDisable ()
		{
			if (__Hitfix0_OnDisable != null){ __Hitfix0_OnDisable(this);return; }
			Client.Timer.RemoveUpdateTimer(2, Update);
		}
		
		private static __Gen_Hotfix_Delegate0 __Hitfix0_Update;
		private void Update()
		{
			if (__Hitfix0_Update != null){ __Hitfix0_Update(this);return; }
			Check ();
		}
	}
}
