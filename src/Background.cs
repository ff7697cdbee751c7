/*
 * Base class for screens controlled by horizontal swipes. On iOS and Android, Update follows a
 * single touch from Began to Ended and turns a long, mostly flat move into a shared direction.
 * SweepControl, overridden by subclasses, consumes that direction every frame.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    private Vector3 prePos;
    private Vector3 curPos;
    /// <summary>
    /// Static, so all instances and subclasses share one pending direction.
    /// </summary>
    protected static Dir touchDir = Dir.Stop;

    void Update()
    {
        #region 滑动

        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
            if ((Input.touchCount > 0) && (Input.touchCount <= 1))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    prePos = Input.GetTouch(0).position;
                }
            }
            if ((Input.touchCount > 0) && (Input.touchCount <= 1))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    curPos = Input.GetTouch(0).position;
                    // A swipe counts when x moves at least 180 pixels and y moves under 100. From
                    // (100,300) to (300,350) is 200 by 50, so this rightward drag sets Left.
                    if (((curPos.x - prePos.x) >= 180) && Mathf.Abs((curPos.y - prePos.y)) < 100)
                    {
                        touchDir = Dir.Left;
                    }
                    if (((curPos.x - prePos.x) <= -180) && Mathf.Abs((curPos.y - prePos.y)) < 100)
                    {
                        touchDir = Dir.Right;
                    }
                }
            }
        }
        #endregion
        SweepControl();
    }
    virtual public void SweepControl()
    { 

    }
    static public void SetCurrentSwiepState(Dir c_touchDir)
    {
        touchDir = c_touchDir;
    }
}
