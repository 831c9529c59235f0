// Stands in for NGUI's EventDelegate: a callback kept in a list (a button's onClick, a popup's onChange,
// a tween's onFinished), either a delegate or a target's method by name (as a prefab wires it).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    [SerializeField]
    MonoBehaviour mTarget;
    [SerializeField]
    string mMethodName;
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    internal MonoBehaviour target
    {
        get { return mTarget; }
    }

    internal string methodName
    {
        get { return mMethodName; }
    }

    /// <summary>Runs the callback; false when there is nothing (left) to call.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (m == null) return false;
        m.Invoke(mTarget, null);
        return true;
    }

    public override bool Equals(object obj)
    {
        EventDelegate d = obj as EventDelegate;
        if (d == null) return false;
        if (mCallback != null || d.mCallback != null) return Equals(mCallback, d.mCallback);
        return mTarget == d.mTarget && mMethodName == d.mMethodName;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
    }

    /// <summary>Runs each delegate of the list, over a copy (handlers may change the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null) d.Execute();
        }
    }

    /// <summary>Adds the callback unless the list has it already; returns its delegate.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        Add(list, d);
        return list.Find(x => x.Equals(d));
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev)) list.Add(ev);
    }
}
