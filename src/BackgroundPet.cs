/*
 * Turns a pending swipe into a pet selection step, with the mapping reversed from BackgroundChar:
 * Right selects left and Left selects right, and each is then cleared to Stop.
 */
using UnityEngine;

public class BackgroundPet : Background
{

    public static bool bCanSwiep = true;

    override public void SweepControl()
    {
        if (bCanSwiep)
        {

            if (touchDir == Dir.Right)
            {
                UISystem.Instance.petUIMgr.OnClickLeftSelectButton(this.gameObject);
                touchDir = Dir.Stop;
            }
            else if (touchDir == Dir.Left)
            {
                UISystem.Instance.petUIMgr.OnClickRightSelectButton(this.gameObject);
                touchDir = Dir.Stop;
            }
        }
    }

}
