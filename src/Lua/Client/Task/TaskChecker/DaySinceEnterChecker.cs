/*
 * Handles one day of a sign-in run counted from the player's first entry. The first progress read
 * stores an entry timestamp if none is saved, then turns that timestamp and the current one into
 * day numbers. The task for day N completes only when read on day N, and its own stat keeps it
 * complete afterwards. A task still in the Doing state that is read after day N is marked as
 * failed.
 */
using XLua;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
	public class DaySinceEnterChecker:TaskChecker
	{
		private int day;
		public TaskInfo Info;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public DaySinceEnterChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			day = int.Parse(paramStr);
		}
		
		private static __Gen_Hotfix_Delegate18 __Hotfix0_OnInitTaskInfo;
		public override void OnInitTaskInfo (TaskInfo info, JObject json)
		{
			if (__Hotfix0_OnInitTaskInfo != null){ __Hotfix0_OnInitTaskInfo(this,info,json);return; }
			// TaskProgress uses Info to mark the task as failed, so this must run before progress
			// is read.
			Info = info;
		}
			
		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress 
		{
			get {
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				int progress = GetStat<int>("DaySinceEnter_" + day);
				// A stored 1 skips the day check entirely, so a completed day stays complete on
				// later days.
				if(progress == 0)
				{
					long enterTime = GetStat<long>("EnterTime");
					if(enterTime == 0)
					{
						enterTime = Client.System.NowTimeStamp;
						SetStat("EnterTime",enterTime);
					}
					enterTime = (enterTime - 1420041600) / 86400;
					long nowDay = Client.System.NowTimeStamp;
					// If entry and now fall on the same day number, this gives 1; the next day
					// number gives 2. So a day parameter of 1 completes on the entry day itself.
					nowDay = (nowDay - 1420041600) / 86400 - enterTime + 1;
					if(nowDay == day)
					{
						progress = 1;
						SetStat("DaySinceEnter_" + day, progress);
					}
					else if(nowDay > day)
					{
						if(Info.State == TaskState.Doing)
							Info.SetState(TaskState.Fail);
					}
				}
				return progress;
			}
		}
		
		private static __Gen_Hotfix_Delegate8 __Hotfix0_get_ProgressStr;
		public override string ProgressStr 
		{
			get {
			if (__Hotfix0_get_ProgressStr != null){ return (string)__Hotfix0_get_ProgressStr.Invoke(this);}
				if(TaskProgress < TaskGoal)
					return "未签到";
				else
					return "已签到";
			}
		}
	}
}
