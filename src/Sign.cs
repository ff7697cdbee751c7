/*
 * Plays a short fly-to-gift-box effect. On Start it gets the gift box from the game UI manager. A
 * coroutine then scales this object up and tweens it to the box's local position while shrinking
 * it to zero. Finally it refreshes the box count and destroys itself, with each stage lasting 0.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Sign : MonoBehaviour
{
	private Vector3 startPos;
	private GameObject giftBox;
	private GameObject giftBoxBg;

	private UISprite giftBoxSprite;
	
	void Start ()
	{
		if(giftBox == null) 
		{
			giftBox = UISystem.Instance.gameUIMgr.GetGiftBox();
		}
		StartCoroutine(Move());
	}

	void Update()
	{

	}
	
	public void SignScale()
	{
		iTween.ScaleAdd(gameObject, new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
	}

	public void SignMove()
	{
		startPos = new Vector3(giftBox.transform.localPosition.x, giftBox.transform.localPosition.y, 0);
		TweenPosition tweenPosition = TweenPosition.Begin(gameObject, 0.5f, startPos);
		TweenScale.Begin(gameObject, 0.5f, new Vector3(0f, 0f, 0f));
		tweenPosition.method = UITweener.Method.EaseInOut;

	}

	public void SignClose()
	{
		// The box count display is refreshed before this object is destroyed.
		UISystem.Instance.gameUIMgr.SetGiftBox(GamingRewardModule.GetInstance().getCurBoxCount());
		Destroy(gameObject);
	}

	IEnumerator Move()
	{
		SignScale();
		yield return new WaitForSeconds(0.5f);
		SignMove();
		yield return new WaitForSeconds(0.5f);
		SignClose();
	}

	public void SetGiftBoxSprite(string value)
	{
		// The sprite is looked up on the first call and cached.
		if(giftBoxSprite == null)
			giftBoxSprite = gameObject.transform.FindChild("GiftBox").GetComponent<UISprite>();

		giftBoxSprite.spriteName = value;
		giftBoxSprite.MakePixelPerfect();
	}
}
