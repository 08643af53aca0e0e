/*
 * Dispatches client events to callbacks kept in two tables keyed by EventEnum, each entry holding
 * one multicast delegate. SendEvent first calls the system and then the ordinary listeners of that
 * event. It then does the same for listeners registered under AllEvent, passing every callback the
 * real event type. Reset empties only the ordinary table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// 事件管理器：普通监听在客户端重置时清除，系统监听一直保留；AllEvent的监听收到所有事件
    /// </summary>
    public partial class ModEventManager
    {
        protected Dictionary<EventEnum, Action<EventEnum, object[]>> listeners = new Dictionary<EventEnum, Action<EventEnum, object[]>>();
        protected Dictionary<EventEnum, Action<EventEnum, object[]>> sysListeners = new Dictionary<EventEnum, Action<EventEnum, object[]>>();

        public void AddListener(EventEnum eventType, Action<EventEnum, object[]> listener)
        {
            Add(listeners, eventType, listener);
        }

        public void RemoveListener(EventEnum eventType, Action<EventEnum, object[]> listener)
        {
            Remove(listeners, eventType, listener);
        }

        public void AddSysListener(EventEnum eventType, Action<EventEnum, object[]> listener)
        {
            Add(sysListeners, eventType, listener);
        }

        public void RemoveSysListener(EventEnum eventType, Action<EventEnum, object[]> listener)
        {
            Remove(sysListeners, eventType, listener);
        }

        public void SendEvent(EventEnum eventType, params object[] args)
        {
            Invoke(sysListeners, eventType, eventType, args);
            Invoke(listeners, eventType, eventType, args);
            Invoke(sysListeners, EventEnum.AllEvent, eventType, args);
            Invoke(listeners, EventEnum.AllEvent, eventType, args);
        }

        public void Reset()
        {
            listeners.Clear();
        }

        protected void Add(Dictionary<EventEnum, Action<EventEnum, object[]>> dict, EventEnum eventType, Action<EventEnum, object[]> listener)
        {
            Action<EventEnum, object[]> action;
            dict.TryGetValue(eventType, out action);
            // A missing key leaves action null, and null + listener is just listener; adding the
            // same callback twice makes it run twice per event.
            dict[eventType] = action + listener;
        }

        protected void Remove(Dictionary<EventEnum, Action<EventEnum, object[]>> dict, EventEnum eventType, Action<EventEnum, object[]> listener)
        {
            Action<EventEnum, object[]> action;
            if (dict.TryGetValue(eventType, out action))
            {
                // Subtraction removes one occurrence of the callback; an entry left empty is
                // deleted, so Invoke then finds no key.
                action -= listener;
                if (action == null)
                    dict.Remove(eventType);
                else
                    dict[eventType] = action;
            }
        }

        protected void Invoke(Dictionary<EventEnum, Action<EventEnum, object[]>> dict, EventEnum key, EventEnum eventType, object[] args)
        {
            Action<EventEnum, object[]> action;
            if (!dict.TryGetValue(key, out action))
                return;
            // The invocation list is a snapshot, so listeners added or removed during dispatch
            // take effect from the next SendEvent.
            foreach (Action<EventEnum, object[]> listener in action.GetInvocationList())
            {
                try
                {
                    // Each callback runs in its own try, so a throwing listener is logged and the
                    // remaining ones still run.
                    listener(eventType, args);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
