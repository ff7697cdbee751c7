/*
 * Turns a pending swipe into a character-select step: Left calls the left button handler and Right
 * calls the right one.
 */
using UnityEngine;

public class BackgroundChar : Background {

    public static bool bCanSwiep = true;

    override public void SweepControl()
    { 
        if (bCanSwiep)
        {

            if (touchDir == Dir.Left)
            {
                UISystem.Instance.characterSelectUIMgr.OnClickLeftButton(this.gameObject);
                // Resetting to Stop makes one swipe trigger exactly one step. While bCanSwiep is
                // false, the direction stays pending.
                touchDir = Dir.Stop;
            }
            else if (touchDir == Dir.Right)
            {
                UISystem.Instance.characterSelectUIMgr.OnClickRightButton(this.gameObject);
                touchDir = Dir.Stop;
            }
        }
    }
}
