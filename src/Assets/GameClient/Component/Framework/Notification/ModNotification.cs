/*
 * Keeps an on/off switch for each NotificationType, loaded from PlayerPrefs, and turns each switch
 * into scheduling or clearing a local notification through NotificationManager. Init must run
 * first: it initialises the manager, fills switchs and subscribes to the client-inited, skill
 * point and stamina events. On client init every notification is cleared and then re-applied from
 * the switches. Stamina and skill point changes re-apply only their own type, and a pause after
 * StartMonitor re-applies all of them. ChangeStatus flips one switch, applies it at once and saves
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Notification;
namespace GameClient
{
	public class ModNotification : ClientModule
	{
		/// <summary>
		/// Holds the seven types added in GetNotificationSetting once Init has run; the Monitor
		/// handlers index it directly, so they depend on Init having filled it.
		/// </summary>
		private Dictionary<NotificationType, bool> switchs;

		/// <summary>
		/// Stays false until StartMonitor is called, so a pause before then schedules nothing.
		/// </summary>
		private bool isStartMonitor;

		public ModNotification()
		{
			switchs = new Dictionary<NotificationType, bool>();
		}

		public void Init()
		{
			NotificationManager.Init();
			GetNotificationSetting();
			RegisterEventListener();
		}

		private void OnApplicationPause(bool paused)
		{
			// Only a pause (paused true) re-applies the switches; resuming does nothing here.
			if (paused && isStartMonitor)
			{
				RegisterAllNotification();
			}
		}

		public void StartMonitor()
		{
			isStartMonitor = true;
		}

		public void RegisterAllNotification()
		{
			foreach (NotificationType key in switchs.Keys)
			{
				if (Client.Config.IsLogEnable)
					Debug.Log("[Client] notification type = " + key.ToString());
				DealNotificationStatu(key, switchs[key]);
			}
		}

		public void FirstRegisterAllNotification(EventEnum type, object[] objs)
		{
			// Everything scheduled is cleared first, so the loop below starts from an empty
			// schedule.
			CleanNotification();
			if (Client.Config.IsLogEnable)
				Debug.Log("[Client] 初始化完成 注册所有通知 count = " + switchs.Count);
			foreach (NotificationType key in switchs.Keys)
			{
				DealNotificationStatu(key, switchs[key]);
			}
		}

		public void MonitorPowerChange(EventEnum type, object[] objs)
		{
			if (Client.Config.IsLogEnable)
				Debug.Log("[Client] NotificationManager:MonitorPowerChange");
			DealNotificationStatu(NotificationType.PowerFull, switchs[NotificationType.PowerFull]);
		}

		public void MonitorSkillChange(EventEnum type, object[] objs)
		{
			if (Client.Config.IsLogEnable)
				Debug.Log("[Client] NotificationManager:MonitorSkillChange");
			DealNotificationStatu(NotificationType.SkillFull, switchs[NotificationType.SkillFull]);
		}

		public void ChangeStatus(NotificationType id)
		{
			// Unknown ids are ignored, so nothing is toggled or saved for them.
			if (!switchs.ContainsKey(id)) return;
			if (Client.Config.IsLogEnable)
				Debug.Log("[Client] 监听到通知变化 " + id.ToString() + " statu = " + switchs[id]);
			// Toggle first, then apply the new value and persist it. For example, an enabled
			// SkillFull becomes false, its notification is cleared and PlayerPrefs stores 0 under
			// "SkillFull".
			switchs[id] = !switchs[id];
			DealNotificationStatu(id, switchs[id]);
			SaveNotificationSetting(id);
		}

		public bool GetStatus(NotificationType id)
		{
			if (switchs.ContainsKey(id))
			{
				return switchs[id];
			}
			return false;
		}

		private void RegisterLocalNotification(NotificationType id)
		{
			// Each fixed-hour type passes its own message and numbers to NotificationMessage_Hour.
			// The two restore types schedule through NotificationMessage_Second, using the time
			// from RestoreAllTime.
			switch (id)
			{
			case NotificationType.Nine_Clock:
				NotificationManager.NotificationMessage_Hour("商店又购置了一批新的货物，快来看看吧~", 90, 9, true);
				break;
			case NotificationType.Twelve_Clock:
				NotificationManager.NotificationMessage_Hour("duang~午餐时间到~免费午餐随便领啦！", 120, 12, true);
				break;
			case NotificationType.Eighteen_Clock:
				NotificationManager.NotificationMessage_Hour("早餐要吃好，晚餐要吃饱！豪华晚餐等你来拿~", 180, 18, true);
				break;
			case NotificationType.Eight_Clock:
				NotificationManager.NotificationMessage_Hour("世界Boss来袭，快来拯救世界吧！", 200, 20, true);
				break;
			case NotificationType.Twenty_one_Clock:
				NotificationManager.NotificationMessage_Hour("吃完夜宵，睡觉才睡的香哦~", 210, 21, true);
				break;
			case NotificationType.PowerFull:
				// With no player or stamina data, nothing is scheduled or cleared. When stamina is
				// not restoring there is nothing to wait for, so whatever is registered under 300
				// is cleared; 300 is the same number passed when scheduling.
				if (Client.Me == null || Client.Me.Stamina == null) break;
				if (!Client.Me.Stamina.IsRestoring)
				{
					NotificationManager.CleanNotification(300);
				}
				else
				{
					NotificationManager.NotificationMessage_Second("体力值已满，我感到我有使不完的力气！", 300, Client.Me.Stamina.RestoreAllTime, false);
				}
				break;
			case NotificationType.SkillFull:
				// Follows the same rule as PowerFull, using the hero's skill points and the number
				// 310.
				if (Client.Hero == null || Client.Hero.SkillPoint == null) break; 
				if (!Client.Hero.SkillPoint.IsRestoring)
				{
					NotificationManager.CleanNotification(310);
				}
				else
				{
					NotificationManager.NotificationMessage_Second("技能点恢复满点啦！还不快来变得更强力！", 310, Client.Hero.SkillPoint.RestoreAllTime, false);
				}
				break;
			default:
				break;
			}
		}

		private void ClearLocalNotification(NotificationType id)
		{
			NotificationManager.CleanNotification((int)id);
		}

		private void CleanNotification()
		{
			if (Client.Config.IsLogEnable)
				Debug.Log("[Client] 清除所有通知");
			NotificationManager.CleanAllNotification();
		}

		private bool CheckNotification(NotificationType id)
		{
			return NotificationManager.CheckNotification((int)id);
		}

		private void RegisterEventListener()
		{
			Client.EventMgr.AddSysListener(EventEnum.System_ClientInited, FirstRegisterAllNotification);
			Client.EventMgr.AddSysListener(EventEnum.Hero_SkillPointChange, MonitorSkillChange);
			Client.EventMgr.AddSysListener(EventEnum.Player_StaminaChange, MonitorPowerChange);
		}

		private void DealNotificationStatu(NotificationType id, bool statu)
		{
			// Enabled: an existing fixed-hour notification is left alone. An existing restore
			// notification is cleared and registered again, so it picks up the current
			// RestoreAllTime. A missing one is simply registered.
			if (statu)
			{
				if (CheckNotification(id))
				{
					switch (id)
					{
					case NotificationType.Nine_Clock:
					case NotificationType.Twelve_Clock:
					case NotificationType.Eighteen_Clock:
					case NotificationType.Eight_Clock:
					case NotificationType.Twenty_one_Clock:
                        if (Client.Config.IsLogEnable)
							Debug.Log("重复定时通知已存在不再重复设置 " + id.ToString());
						break;
					case NotificationType.PowerFull:
					case NotificationType.SkillFull:
                        if (Client.Config.IsLogEnable)
							Debug.Log("非重复定时通知已存在删除并重新注册 " + id.ToString());
						ClearLocalNotification(id);
						RegisterLocalNotification(id);
						break;
					default:
						break;
					}
				}
				else
				{
					RegisterLocalNotification(id);
				}
			}
			else
			{
				// Disabled: each of the seven known types is cleared by its enum value; other
				// values are ignored.
				switch (id)
				{
				case NotificationType.Nine_Clock:
				case NotificationType.Twelve_Clock:
				case NotificationType.Eighteen_Clock:
				case NotificationType.Eight_Clock:
				case NotificationType.Twenty_one_Clock:
				case NotificationType.PowerFull:
				case NotificationType.SkillFull:
					ClearLocalNotification(id);
					break;
				default:
					break;
				}
			}
		}

		private void GetNotificationSetting()
		{
			// Cleared first because Dictionary.Add throws on a key that is already present, so a
			// second call would otherwise fail.
			switchs.Clear();
			// Each key is the enum name. A missing pref defaults to 1, so every type starts
			// enabled, and any nonzero stored int reads as true.
			switchs.Add(NotificationType.Eight_Clock, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.Eight_Clock.ToString(), 1)));
			switchs.Add(NotificationType.Nine_Clock, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.Nine_Clock.ToString(), 1)));
			switchs.Add(NotificationType.Twelve_Clock, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.Twelve_Clock.ToString(), 1)));
			switchs.Add(NotificationType.Eighteen_Clock, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.Eighteen_Clock.ToString(), 1)));
			switchs.Add(NotificationType.Twenty_one_Clock, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.Twenty_one_Clock.ToString(), 1)));
			switchs.Add(NotificationType.PowerFull, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.PowerFull.ToString(), 1)));
			switchs.Add(NotificationType.SkillFull, System.Convert.ToBoolean(PlayerPrefs.GetInt(NotificationType.SkillFull.ToString(), 1)));
		}

		private void SaveNotificationSetting(NotificationType id)
		{
			// Stored as 1 or 0 under the enum name, which is the format GetNotificationSetting
			// reads back.
			PlayerPrefs.SetInt(id.ToString(), System.Convert.ToInt32(switchs[id]));
		}
	}
}
