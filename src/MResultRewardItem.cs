/*
 * Shows one reward row on the result screen with an index label, a gold amount and a finished
 * mark. SetFinishState runs Start on demand, so SetInfo works before Unity calls Start.
 */
using UnityEngine;
using System;

public class MResultRewardItem : MonoBehaviour 
{
    #region 成员变量
    private Transform m_Transform = null;

	private GameObject obj_Selected = null;

    private UILabel lb_RewardGold = null;

	private UILabel lb_Index = null;

    private bool m_bInit = false;
    #endregion

    #region 成员属性
    public static string Name
    {
        get { return (typeof(MResultRewardItem)).Name; }
    }
    #endregion

    #region 程序入口
    void Start () 
    {
		// This has no early return, so Unity's own Start after a manual call repeats the lookups.
		m_bInit = true;

        if (m_Transform == null)
            m_Transform = transform;

		obj_Selected = m_Transform.FindChild("Finish/Selected").gameObject;
		lb_RewardGold = m_Transform.FindChild("Label").GetComponent<UILabel>();

		lb_Index = m_Transform.FindChild("Index/Label").GetComponent<UILabel>();
	}
	
	void Update () 
    {
	
	}
    #endregion

	public void SetInfo(int index, int rewardGold, bool finish = false)
	{
		this.SetFinishState(finish);

		// The index is 0-based, so row 0 shows "1".
		lb_Index.text = "" + (index + 1);
		lb_RewardGold.text = "+ " + rewardGold;
	}

	public void SetFinishState(bool finish = false)
	{
		if (!m_bInit)
		{
			Start();
		}

		this.obj_Selected.SetActive(finish);
	}
}
