/*
 * Forwards the player's front collisions to PlayerController. Start finds the Player object and
 * its components. Each collision is ignored once lives are zero; otherwise it is mapped through
 * CommonFuns.FindColliderElement and passed on when that object carries a BaseElement.
 */
using UnityEngine;

public class PlayerFrontColliderScriptCS : MonoBehaviour
{
    private InGameScriptCS hInGameScriptCS;
    private PlayerController hPlayerControllerCS;
    private bool bEnableDetect = true;

    void Start()
    {
        GameObject player = GameObject.Find("Player");
        hInGameScriptCS = (InGameScriptCS)player.GetComponent(typeof(InGameScriptCS));
        hPlayerControllerCS = player.GetComponent<PlayerController>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (hInGameScriptCS.isLifeZero())
        {
            return;
        }
        GameObject hitObj = CommonFuns.FindColliderElement(collision.gameObject);
        BaseElement element = hitObj.GetComponent<BaseElement>();
        // Unity's bool conversion is false for a null or destroyed component, so objects without
        // an element are ignored.
        if (element)
        {
            hPlayerControllerCS.HandleColliderElement(element);
        }
    }


}
