// Stand-in for NGUI's EventDelegate (outside package); not NGUI's code.
using System.Collections.Generic;

/// <summary>A callback kept in an NGUI event list (onFinished, onChange).</summary>
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	internal bool isValid { get { return mCallback != null; } }

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	/// <summary>Runs every callback of the list; a callback may change the list while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list)
		{
			if (del != null && del.isValid) return true;
		}
		return false;
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate del in list)
		{
			if (del != null && del.mCallback == callback) return del;
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	/// <summary>Makes the callback the only one in the list.</summary>
	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}
}
