// Stand-in for NGUI's EventDelegate (with the maker's AddWithClear): a callback kept in a list and run on its event.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();
    public delegate void CallbackF(float value);

    public Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public bool Execute()
    {
        if (callback == null) return false;
        callback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }

    /// The maker's change: the list holds just this callback afterwards.
    public static EventDelegate AddWithClear(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }
}

/// The maker's AddWithClear, also called on the list itself.
public static class EventDelegateExtensions
{
    public static EventDelegate AddWithClear(this List<EventDelegate> list, EventDelegate.Callback callback)
    {
        return EventDelegate.AddWithClear(list, callback);
    }
}
