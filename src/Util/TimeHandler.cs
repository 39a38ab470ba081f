/*
 * A persistent singleton component that advances a default TimeGroup every frame by scaled
 * deltaTime, along with one lazily made TimeGroup per Type. Call finds or creates the group for a
 * type. Active and UnActive switch that group's active flag, which TimeGroup.Update checks, so a
 * paused group keeps its events until it is resumed or cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

namespace Util
{
    /// <summary>
    /// 定时事件：默认组一直运行，页面组随页面显示激活、关闭暂停
    /// </summary>
    public class TimeHandler : SingletonScript<TimeHandler>
    {
        private TimeGroup defaultGroup = new TimeGroup();

        private Dictionary<Type, TimeGroup> groups = new Dictionary<Type, TimeGroup>();

        public TimeGroup Default
        {
            get { return defaultGroup; }
        }

        protected override void Awake()
        {
            IsDontDestroy = true;
            base.Awake();
        }

        public TimeGroup Call<T>()
        {
            return Call(typeof(T));
        }

        public TimeGroup Call(Type type)
        {
            TimeGroup group;
            if (!groups.TryGetValue(type, out group))
            {
                group = new TimeGroup();
                groups[type] = group;
            }
            return group;
        }

        /// <summary>
        /// 页面显示：激活它的组，clear时先清掉上次留下的事件
        /// </summary>
        public void Active(Type type, bool clear)
        {
            var group = Call(type);
            if (clear) group.Clear();
            group.active = true;
        }

        public void UnActive(Type type)
        {
            // Calling this for an unknown type still creates a group, left inactive.
            Call(type).active = false;
        }

        void Update()
        {
            defaultGroup.Update(Time.deltaTime);
            // The values are copied so a callback can call Call for a new type without changing
            // the dictionary while it is being enumerated.
            var list = new List<TimeGroup>(groups.Values);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Update(Time.deltaTime);
            }
        }
    }
}
