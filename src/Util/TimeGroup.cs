/*
 * Holds timed events that advance only while active is true. The owner passes elapsed seconds to
 * Update, which advances a snapshot of the list and then drops finished events. The schedule
 * methods return each event as an ITimeEvent whose Cancel marks it done, and Clear cancels and
 * drops every event.
 */
using System;
using System.Collections.Generic;

namespace Util
{
    /// <summary>
    /// 一组定时事件，属于一个页面（或默认组）；组不激活时事件暂停
    /// </summary>
    public class TimeGroup
    {
        public delegate void TickCallback(int curTime, int totTime);

        private class TimeEvent : ITimeEvent
        {
            public float interval;
            public int count;
            public int curTime;
            public float acc;
            public float totAcc;
            public TickCallback onTick;
            public Action<float, int> onEachTick;
            public Action<float> onFrame;
            public Action onDone;
            private bool done;

            public bool IsDone
            {
                get { return done; }
            }

            public void Cancel()
            {
                done = true;
            }

            public void Update(float delta)
            {
                totAcc += delta;
                // A per-frame event reports only the running total and never finishes by itself,
                // so Cancel is the only way to end it.
                if (onFrame != null)
                {
                    onFrame(totAcc);
                    return;
                }
                acc += delta;
                // One Update can fire several ticks if delta spans several intervals. Example with
                // interval 1 and count 2: the first Update fires tick 0, tick 1 fires one second
                // later, and one more second ends the event with onDone. A negative count never
                // ends.
                while (!done && acc >= interval)
                {
                    acc -= interval;
                    if (count >= 0 && curTime >= count)
                    {
                        done = true;
                        if (onDone != null) onDone();
                        break;
                    }
                    if (onTick != null) onTick(curTime, count);
                    if (onEachTick != null) onEachTick(totAcc, curTime);
                    curTime++;
                    // A zero or negative interval would satisfy the loop forever, so this limits
                    // such events to one tick per Update.
                    if (interval <= 0) break;
                }
            }
        }

        private List<TimeEvent> events = new List<TimeEvent>();

        public bool active = true;

        /// <summary>
        /// 每interval秒一次，共count次（-1不停），第一次在下一帧，每次调用onTick(第几次，从0起, 总次数)与onEachTick(累计时间, 第几次)，最后一次再过interval后onDone
        /// </summary>
        public ITimeEvent Schedule(float interval, int count, TickCallback onTick, Action<float, int> onEachTick = null, Action onDone = null)
        {
            var e = new TimeEvent { interval = interval, count = count, acc = interval, onTick = onTick, onEachTick = onEachTick, onDone = onDone };
            events.Add(e);
            return e;
        }

        public ITimeEvent ScheduleDelay(float delay, Action onDone)
        {
            return Schedule(delay, 1, null, null, onDone);
        }

        /// <summary>
        /// 每帧调用，参数为累计时间
        /// </summary>
        public ITimeEvent ScheduleOnFrameUpdate(Action<float> onFrame)
        {
            var e = new TimeEvent { count = -1, onFrame = onFrame };
            events.Add(e);
            return e;
        }

        public void Clear()
        {
            for (int i = 0; i < events.Count; i++)
            {
                events[i].Cancel();
            }
            events.Clear();
        }

        public void Update(float delta)
        {
            if (!active) return;
            // The copy lets callbacks schedule or cancel events during the pass, and any new event
            // first advances on the next Update.
            var list = events.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                if (!list[i].IsDone) list[i].Update(delta);
            }
            events.RemoveAll(e => e.IsDone);
        }
    }
}
