/*
 * Plays the startup logos one after another. Init reads each logo's TweenAlpha duration. Open
 * starts a coroutine on Boot that shows each logo for its duration, and Close or Destroy stops it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LogoUIMgr : BaseUIMgr
{
    private LogoUI logoUI;
    private float totalLogoTime;
    private List<float> logoDurList = new List<float>();
    private IEnumerator switchLogoRoutine;

    public LogoUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(LogoUI.UIName, this);
    }

    public override void Init()
    {
        logoUI = new LogoUI();
        for (int i = 0; i < logoUI.objLogoList.Count; i++)
        {
            TweenAlpha tween = logoUI.objLogoList[i].GetComponent<TweenAlpha>();
            logoDurList.Add(tween.duration);
            // The total is the sum of the durations; for example, 1.5 and 2 seconds give 3.5,
            // which LogoTime returns.
            totalLogoTime += tween.duration;
        }
    }

    public override void Open()
    {
        switchLogoRoutine = SwitchLogo();
        Boot.Instance.StartCoroutine(switchLogoRoutine);
    }

    public override void Close()
    {
        StopSwitchLogo();
    }

    public override void Destroy()
    {
        StopSwitchLogo();
    }

    private void StopSwitchLogo()
    {
        // Clearing the handle makes a second stop do nothing.
        if (switchLogoRoutine != null)
        {
            Boot.Instance.StopCoroutine(switchLogoRoutine);
            switchLogoRoutine = null;
        }
    }

    private IEnumerator SwitchLogo()
    {
        // Starts from all hidden. The last logo stays shown after the loop ends.
        foreach (var obj in logoUI.objLogoList)
        {
            obj.SetActive(false);
        }
        for (int i = 0; i < logoUI.objLogoList.Count; i++)
        {
            logoUI.objLogoList[i].SetActive(true);
            if (i > 0)
            {
                logoUI.objLogoList[i - 1].SetActive(false);
            }
            yield return new WaitForSeconds(logoDurList[i]);
        }
    }

    public float LogoTime { get { return totalLogoTime; } }
}
