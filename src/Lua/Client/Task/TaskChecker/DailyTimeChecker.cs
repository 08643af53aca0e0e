/*
 * Makes a task complete only inside a window of hours each day, and it can be shown from an
 * earlier hour. SetTaskParam loads the three hours, and IsShow and TaskProgress compare the
 * current clock hour against them. While the checker is enabled, a repeating timer calls Check, so
 * the task follows the clock without any game event.
 */
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class DailyTimeChecker:TaskChecker
	{
		/// <summary>
		/// Hours of the day parsed by SetTaskParam. Each comparison includes the start hour and
		/// excludes the end hour.
		/// </summary>
		private int showTime;
		private int startTime;
		private int endTime;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public DailyTimeChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				int hour = Client.System.NowTime.Hour;
				// With start 12 and end 14 this gives 1 from 12:00 to 13:59 and 0 from 14:00. If
				// end is not greater than start, it always gives 0.
				return hour >= startTime && hour < endTime ? 1 : 0;
			}
		}
		
		private static __Gen_Hotfix_Delegate8 __Hotfix0_get_ProgressStr;
		public override string ProgressStr
		{
			get{ 
			if (__Hotfix0_get_ProgressStr != null){ return (string)__Hotfix0_get_ProgressStr.Invoke(this);}
				// Shows the claimable text once the window result reaches TaskGoal, and the
				// waiting text otherwise.
				if (TaskProgress >= TaskGoal)
					return "可领取";
				else
					return "时间未到";
			}
		}
		
		private static __Gen_Hotfix_Delegate11 __Hotfix0_IsShow;
		public override bool IsShow (TaskInfo taskInfo)
		{
			if (__Hotfix0_IsShow != null){ return (bool)__Hotfix0_IsShow.Invoke(this,taskInfo);}
			if(base.IsShow(taskInfo))
			{
				int hour = Client.System.NowTime.Hour;
				// With the parameter "10|12|14" the task is visible from 10:00 to 13:59 but
				// completes only from 12:00.
				return hour >= showTime && hour < endTime;
			}
			return false;
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			// Expects "show|start|end" as integers. Fewer parts throw an index error, and
			// non-numeric parts throw a format error.
			var paramArr = paramStr.Split("|".ToCharArray());
			showTime = int.Parse(paramArr[0]);
			startTime = int.Parse(paramArr[1]);
			endTime = int.Parse(paramArr[2]);
		}
		
		private static __Gen_Hotfix_Delegate0 __Hotfix0_OnEnable;
		protected override void OnEnable ()
		{
			if (__Hotfix0_OnEnable != null){ __Hotfix0_OnEnable(this);return; }
			// Calls Update every 2 timer units while enabled. OnDisable removes the timer with the
			// same interval and method.
			Client.Timer.AddUpdateTimer(2, Update);
		}
		
		private static __Gen_Hotfix_Delegate0 __Hotfix0_OnDisable;
		protected override void OnDisable ()
		{
			if (__Hotfix0_OnDisable != null){ __Hotfix0_OnDisable(this);return; }
			Client.Timer.RemoveUpdateTimer(2, Update);
		}
		
		private static __Gen_Hotfix_Delegate0 __Hotfix0_Update;
		private void Update()
		{
			if (__Hotfix0_Update != null){ __Hotfix0_Update(this);return; }
			Check ();
		}
	}
}
