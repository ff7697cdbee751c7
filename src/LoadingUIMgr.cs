/*
 * Registers a manager with no setup under the loading UI name.
 */
using UnityEngine;

public class LoadingUIMgr : BaseUIMgr
{
	public LoadingUIMgr()
	{
		UISystem.Instance.RegisterUIMgr(LoadingUI.UIName, this);
	}

    public override void Init()
    {
    }
}
