// Replacement for the NGUI UI library: EventDelegate, a callback or a method of a behaviour called by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	// The method may be private or declared in a base class.
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null && mCallback == null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
			if (m != null && m.ReturnType == typeof(void))
				mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), target, m);
		}
		if (mCallback == null) Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
	}

	public void Execute() { if (mCallback != null) mCallback(); }

	public override bool Equals(object obj)
	{
		EventDelegate d = obj as EventDelegate;
		return d != null && mCallback != null && mCallback.Equals(d.mCallback);
	}

	public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }

	public static void Add(List<EventDelegate> list, Callback callback) { Add(list, new EventDelegate(callback)); }

	public static void Add(List<EventDelegate> list, EventDelegate del) { if (!list.Contains(del)) list.Add(del); }

	public static void Remove(List<EventDelegate> list, Callback callback) { list.Remove(new EventDelegate(callback)); }

	public static void Remove(List<EventDelegate> list, EventDelegate del) { list.Remove(del); }

	// A callback may remove itself or others while the list runs.
	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			del.Execute();
			if (i < list.Count && list[i] == del) i++;
		}
	}
}
