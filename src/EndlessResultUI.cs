/*
 * Looks up the endless-mode result screen's scene root by this class's name and caches the
 * transforms, buttons, labels and tweens under it in public fields, so the manager can drive the
 * screen without searching the hierarchy again. Every lookup runs once, in the constructor, so the
 * scene root must already exist when an instance is made. A missing path that is followed by
 * gameObject or GetComponent throws there.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessResultUI
{
	/// <summary>
	/// Key used both to find the scene root and to register the manager; it is the class name, so
	/// renaming the class changes the key.
	/// </summary>
	public static string UIName {
		get {
			return typeof(EndlessResultUI).Name;
		}
	}

	public EndlessResultUI ()
	{
		Transform tf = UISystem.Instance.FindSceneRoot (UIName);
		tf_NewRecordEffect = tf.FindChild ("NewRecordEffect");
		tf_RewardItemParent = tf.FindChild ("FallObject/ResultInfo/Reward/Info");
		// Collects Particle/Effect01 to Effect03 in order, since D2 pads (i + 1) to two digits. A
		// missing child is stored as null, which the manager's particle helpers skip, while its
		// top-layer sequence indexes entries 0 to 2 directly.
		for (int i = 0; i < 3; i++) {
			tf_ParticleEffectList.Add (tf.FindChild ("Particle/Effect" + (i + 1).ToString ("D2")));
		}
		
		bt_WeChat = tf.FindChild ("FallObject/ButtonWeChat").gameObject;
		bt_Continue = tf.FindChild ("ButtonContinue").gameObject;
		obj_UIEffect = tf.FindChild ("UIEffect").gameObject;
		obj_DoubleGold = tf.FindChild ("FallObject/ResultInfo/TotalGold/Double").gameObject;
		
		lb_RewardNone = tf.FindChild ("FallObject/ResultInfo/Reward/None").GetComponent<UILabel> ();
		lb_AddGold = tf.FindChild ("FallObject/ResultInfo/TotalGold/Add").GetComponent<UILabel> ();
		lb_TotalGold = tf.FindChild ("FallObject/ResultInfo/TotalGold/Label").GetComponent<UILabel> ();
		lb_TotalScore = tf.FindChild ("FallObject/ResultInfo/TotalScore/Label").GetComponent<UILabel> ();
		lb_MeterMark = tf.FindChild ("FallObject/ResultInfo/TotalDistance/Meter").GetComponent<UILabel> ();
		lb_TotalDistance = tf.FindChild ("FallObject/ResultInfo/TotalDistance/Label").GetComponent<UILabel> ();
		lb_DistanceTitle = tf.FindChild ("FallObject/ResultInfo/TotalDistance/Title").GetComponent<UILabel> ();
		lb_RewardTitle = tf.FindChild ("FallObject/ResultInfo/Reward/Title").GetComponent<UILabel> ();
		lb_BestDistance = tf.FindChild ("FallObject/ResultInfo/BestDistance/Label").GetComponent<UILabel> ();
		
		tp_FallObject = tf.FindChild ("FallObject").GetComponent<TweenPosition> ();
		ts_NewRecord = tf.FindChild ("FallObject/ResultInfo/NewRecord").GetComponent<TweenScale> ();
		ts_RecordLight = tf.FindChild ("FallObject/ResultInfo/RecordLight").GetComponent<TweenScale> ();
	}
	public Transform tf_NewRecordEffect;
	public Transform tf_RewardItemParent;
	public GameObject bt_Continue;
	public GameObject bt_WeChat;

	public GameObject obj_DoubleGold;
	public GameObject obj_UIEffect;
	
	public UILabel lb_TotalGold;
	public UILabel lb_TotalScore;
	public UILabel lb_TotalDistance;
	public UILabel lb_BestDistance;
	public UILabel lb_RewardNone;
	public UILabel lb_DistanceTitle;
	public UILabel lb_MeterMark;
	public UILabel lb_RewardTitle;
	public UILabel lb_AddGold;
	
	public TweenPosition tp_FallObject;
	public TweenScale ts_NewRecord;
	public TweenScale ts_RecordLight;

	public List<Transform> tf_ParticleEffectList = new List<Transform> ();
}
