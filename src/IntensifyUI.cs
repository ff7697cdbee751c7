/*
 * Holds references to the upgrade screen's background, scroll view, item grid and close button,
 * found by child path under the scene root named after the class.
 */
using UnityEngine;

public class IntensifyUI  
{
	public Transform propsParent;
	public UISprite background;
	public GameObject closeBtn;
	public GameObject mainRoot;
	public UIScrollView scrollView;
	public IntensifyUI()
	{
		Transform _root = UISystem.Instance.FindSceneRoot(UIName);
		this.mainRoot = _root.gameObject;
		this.background = _root.transform.FindChild("Background").GetComponent<UISprite>();
		this.propsParent = _root.transform.FindChild("Scroll View/UIGrid");
		this.scrollView = _root.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		this.closeBtn = _root.transform.FindChild("CloseBtn").gameObject;
	}
	public static string UIName
	{
		get { return typeof(IntensifyUI).Name; }
	}
}
