// Stand-in for MecanimControl (outside package); not MecanimControl's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays named animation clips on a character and tells listeners about them. The clip art is
/// not part of this build: a clip named for the first time joins the list with the defaults of
/// AnimationData (one second, looping). Play and CrossFade start a clip from its beginning and
/// raise OnAnimationBegin; each completed loop raises OnAnimationLoop with timesPlayed counted
/// up; a clip that does not loop raises OnAnimationEnd once when it reaches its end and stays there.
/// </summary>
public class MecanimControl : MonoBehaviour
{
	public delegate void AnimEvent(AnimationData animationData);

	public static AnimEvent OnAnimationBegin;
	public static AnimEvent OnAnimationEnd;
	public static AnimEvent OnAnimationLoop;

	public List<AnimationData> animations = new List<AnimationData>();

	private AnimationData mCurrent;
	private float mClipTime;
	private bool mEnded;

	public void Play(string clipName)
	{
		StartClip(clipName);
	}

	/// <summary>Blending is not drawn here, so a cross-fade starts the clip as Play does.</summary>
	public void CrossFade(string clipName, float blendDuration)
	{
		StartClip(clipName);
	}

	public bool IsPlaying(string clipName)
	{
		return mCurrent != null && !mEnded && mCurrent.clipName == clipName;
	}

	public string GetCurrentClipName()
	{
		return mCurrent != null ? mCurrent.clipName : "";
	}

	private void StartClip(string clipName)
	{
		if (string.IsNullOrEmpty(clipName)) return;
		AnimationData data = animations.Find(a => a.clipName == clipName);
		if (data == null)
		{
			data = new AnimationData();
			data.clipName = clipName;
			animations.Add(data);
		}
		mCurrent = data;
		mClipTime = 0f;
		mEnded = false;
		data.timesPlayed = 0;
		if (OnAnimationBegin != null) OnAnimationBegin(data);
	}

	void Update()
	{
		AnimationData data = mCurrent;
		if (data == null || mEnded) return;
		mClipTime += Time.deltaTime;
		if (mClipTime < data.length) return;

		if (data.loop)
		{
			mClipTime = data.length > 0f ? mClipTime % data.length : 0f;
			data.timesPlayed++;
			if (OnAnimationLoop != null) OnAnimationLoop(data);
		}
		else
		{
			mClipTime = data.length;
			mEnded = true;
			if (OnAnimationEnd != null) OnAnimationEnd(data);
		}
	}
}
