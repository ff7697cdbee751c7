using UnityEngine;

public class BossObstacleScriptCS : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Matching is by object name only. Any other collider leaves this obstacle active.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		
		if (collision.gameObject.name != "PlayerFrontCollider")
		{
			return;
		}
		
		this.gameObject.SetActive(false);
		//调用特效物体
		CommonFuns.CreateObject("EffectObjects/"+"EFF_bombboom", null, transform.position);
	}	
}
