/*
 * An event is a name plus one untyped parameter. EventDispatcher keeps a handler list for each
 * name, and GlobalEventSystem routes every call to one shared dispatcher that Singleton creates on
 * first use.
 */
using System;
using System.Collections.Generic;

namespace Game.Core
{
    /// <summary>
    /// 事件：名字和一个参数
    /// </summary>
    public class BaseEvent
    {
        public readonly string type;
        public readonly object Parameters;

        public BaseEvent(string type, object parameters)
        {
            this.type = type;
            Parameters = parameters;
        }
    }

    /// <summary>
    /// Handlers bound to an event name run in the order they were bound.
    /// </summary>
    public class EventDispatcher
    {
        private readonly Dictionary<string, List<Action<BaseEvent>>> handlers = new Dictionary<string, List<Action<BaseEvent>>>();

        public void Bind(string type, Action<BaseEvent> handler)
        {
            // Duplicate binds are kept, so a handler bound twice runs twice on each dispatch.
            if (!handlers.ContainsKey(type)) handlers[type] = new List<Action<BaseEvent>>();
            handlers[type].Add(handler);
        }

        public void Dispatch(string type, object parameters = null)
        {
            // Dispatching a name that no one bound does nothing and builds no event.
            if (!handlers.ContainsKey(type)) return;
            BaseEvent evt = new BaseEvent(type, parameters);
            // ToArray takes a snapshot, so a handler that binds more handlers for the same name
            // does not disturb this loop; the new handlers run from the next dispatch on.
            foreach (Action<BaseEvent> handler in handlers[type].ToArray()) handler(evt);
        }
    }

    /// <summary>
    /// 全局事件
    /// </summary>
    public static class GlobalEventSystem
    {
        public static void Bind(string type, Action<BaseEvent> handler)
        {
            Singleton<EventDispatcher>.Instance.Bind(type, handler);
        }

        public static void Dispatch(string type, object parameters = null)
        {
            Singleton<EventDispatcher>.Instance.Dispatch(type, parameters);
        }
    }
}
