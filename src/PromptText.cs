/*
 * A prompt label that plays a BounceIn position tween and destroys itself about 0.8 seconds later,
 * counted from frame time in Update.
 */
using UnityEngine;

public class PromptText : MonoBehaviour {
    private UILabel PromptTextLabel;
    private TweenPosition tweenerPromptText;
    private float fTime;
    void Start()
    {
        tweenerPromptText = gameObject.transform.GetComponent<TweenPosition>();
       tweenerPromptText.method = UITweener.Method.BounceIn;
    }

    void Update()
    {
        fTime += Time.deltaTime;
        // Once about 0.8 seconds of frame time have passed, the object is destroyed.
        if (fTime >= 0.8f)        
        {
            Delete();
            fTime = 0;
        }
    }

    public void SetPromptTextLabel(string value)
    {
	    if(PromptTextLabel == null)
        {
            // The label sits on the same object and is cached on first use.
            PromptTextLabel = transform.GetComponent<UILabel>();
        }
        PromptTextLabel.text = value;
	}
	public void Delete()
    {
        GameObject.DestroyImmediate(this.gameObject);
	}
}
