// Stand-in for iTween (outside package); not iTween's code.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one tween component to the target. After "delay" seconds it takes the target's
/// value as it is then, drops any other running tween of the same kind on that object, and moves
/// the value to the goal over "time" seconds (or at "speed" units per second) of game time along
/// "easetype" (easeOutExpo unless given). At the end it removes itself and sends "oncomplete" to
/// "oncompletetarget" (the target itself unless given), with "oncompleteparams" as the argument.
/// Argument names are read without regard to case. Position and rotation are world values unless
/// "islocal" is true; scale is always local.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeOutBack }

	private enum Kind { Move, Rotate, Scale, Punch }

	private Kind mKind;
	private Hashtable mArgs;
	private Vector3 mGoal;
	private bool mAdd;
	private bool mIsLocal;
	private float mTime = 1f;
	private float mSpeed;
	private float mDelay;
	private EaseType mEase = EaseType.easeOutExpo;
	private bool mStarted;
	private float mElapsed;
	private Vector3 mStart;

	/// <summary>Builds the argument table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args, "position", false);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args, "rotation", false);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args, "scale", false);
	}

	/// <summary>Scales by adding amount to the scale the object has when the tween starts.</summary>
	public static void ScaleAdd(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Scale, Hash("amount", amount, "time", time), "amount", true);
	}

	/// <summary>Jolts the scale by amount and lets it shake back to where it was.</summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Punch, Hash("amount", amount, "time", time), "amount", false);
	}

	/// <summary>Ends every tween on the object where it stands, without oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Kind kind, Hashtable args, string goalKey, bool add)
	{
		if (target == null) return;
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}

		iTween tween = target.AddComponent<iTween>();
		if (tween == null) return;
		tween.mKind = kind;
		tween.mArgs = clean;
		tween.mAdd = add;
		if (clean[goalKey] is Vector3) tween.mGoal = (Vector3)clean[goalKey];
		if (clean["islocal"] is bool) tween.mIsLocal = (bool)clean["islocal"];
		if (clean.Contains("time")) tween.mTime = Convert.ToSingle(clean["time"]);
		if (clean.Contains("speed")) tween.mSpeed = Convert.ToSingle(clean["speed"]);
		if (clean.Contains("delay")) tween.mDelay = Convert.ToSingle(clean["delay"]);
		if (clean["easetype"] is EaseType) tween.mEase = (EaseType)clean["easetype"];
		else if (kind == Kind.Punch) tween.mEase = EaseType.linear;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		if (!mStarted)
		{
			if (mElapsed < mDelay) return;
			mElapsed -= mDelay;
			Begin();
		}

		float t = mTime > 0f ? mElapsed / mTime : 1f;
		if (t > 1f) t = 1f;
		Apply(Ease(t));
		if (t >= 1f) Complete();
	}

	private void Begin()
	{
		mStarted = true;
		mStart = Read();
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.mStarted && other.mKind == mKind && other.enabled)
			{
				// A punch cut short by another punch: the new one swings around the same rest scale.
				if (mKind == Kind.Punch) mStart = other.mStart;
				other.enabled = false;
				Destroy(other);
			}
		}

		if (mAdd) mGoal = mStart + mGoal;
		if (mSpeed > 0f)
		{
			Vector3 d = mGoal - mStart;
			mTime = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / mSpeed;
		}
	}

	private Vector3 Read()
	{
		switch (mKind)
		{
			case Kind.Move:
				return mIsLocal ? transform.localPosition : transform.position;
			case Kind.Rotate:
				return mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
			default:
				return transform.localScale;
		}
	}

	private void Apply(float e)
	{
		switch (mKind)
		{
			case Kind.Move:
				Vector3 pos = mStart + (mGoal - mStart) * e;
				if (mIsLocal) transform.localPosition = pos;
				else transform.position = pos;
				break;
			case Kind.Rotate:
				Vector3 euler = new Vector3(
					mStart.x + Turn(mStart.x, mGoal.x) * e,
					mStart.y + Turn(mStart.y, mGoal.y) * e,
					mStart.z + Turn(mStart.z, mGoal.z) * e);
				if (mIsLocal) transform.localEulerAngles = euler;
				else transform.eulerAngles = euler;
				break;
			case Kind.Scale:
				transform.localScale = mStart + (mGoal - mStart) * e;
				break;
			case Kind.Punch:
				// A shake that swings around the start value and dies out: three swings, shrinking to nothing at the end.
				float swing = MathF.Sin(e * MathF.PI * 6f) * (1f - e);
				transform.localScale = mStart + mGoal * swing;
				break;
		}
	}

	/// <summary>The shortest turn from one angle to another, in degrees (-180..180).</summary>
	private static float Turn(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	private float Ease(float t)
	{
		switch (mEase)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeOutBack:
				// Overshoots the goal a little before settling on it.
				const float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			default:
				return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
		}
	}

	private void Complete()
	{
		enabled = false;
		Destroy(this);
		object name = mArgs["oncomplete"];
		if (name == null) return;
		GameObject receiver = mArgs["oncompletetarget"] as GameObject;
		if (receiver == null) receiver = gameObject;
		object param = mArgs["oncompleteparams"];
		receiver.SendMessage(name.ToString(), param, SendMessageOptions.DontRequireReceiver);
	}
}
