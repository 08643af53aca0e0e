/*
 * Turns a boolean entry of the function config into progress of 0 or 1. SetTaskParam takes
 * "key|default", and TaskProgress reads that key's entry, passing the default to OptBool.
 */
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
	public class FuncConfigChecker:TaskChecker
	{
		private string key;
		private bool def;
		private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
		public FuncConfigChecker()
		{
			if (_c__Hotfix0_ctor != null){ _c__Hotfix0_ctor(this);return; }
		}
		
		private static __Gen_Hotfix_Delegate9 __Hotfix0_SetTaskParam;
		public override void SetTaskParam (string paramStr)
		{
			if (__Hotfix0_SetTaskParam != null){ __Hotfix0_SetTaskParam(this,paramStr);return; }
			// A missing second part throws an index error. bool.Parse accepts only "true" or
			// "false" text, in any letter case.
			string[] ary = paramStr.Split(new char[]{'|'});
			key = ary[0];
			def = bool.Parse(ary[1]);
		}

		private static __Gen_Hotfix_Delegate4 __Hotfix0_get_TaskProgress;
		public override int TaskProgress
		{
			get{ 
			if (__Hotfix0_get_TaskProgress != null){ return (int)__Hotfix0_get_TaskProgress.Invoke(this);}
				return Client.FuncMgr.FuncConfig[key].OptBool(def)? 1 : 0;
			}
		}
	}
}
