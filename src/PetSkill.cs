/*
 * Shows a pet skill popup whose icon depends on the current pet, animates it and then destroys it.
 * Start chooses one of three child icons from the pet id and starts the Move coroutine, which
 * scales, then moves up while shrinking, then removes the object.
 */
using UnityEngine;
using System.Collections;

public class PetSkill : MonoBehaviour {
	private GameObject icon1;
	private GameObject icon2;
	private GameObject icon3;

	private void Start () {
		if (icon1 == null)
		{
			icon1 = transform.Find ("Icon1").gameObject;
		}
		if (icon2 == null)
		{
			icon2 = transform.Find ("Icon2").gameObject;
		}
		if (icon3 == null)
		{
			icon3 = transform.Find ("Icon3").gameObject;
		}

		// Only ids 20001, 20002 and 20003 switch the icons. Any other id leaves all three as they
		// are in the prefab.
		if (GameDataManager.Instance.hPetControllerCS.petData.id == 20001)
		{
			icon1.SetActive (true);
			icon2.SetActive (false);
			icon3.SetActive (false);
		}
		else if (GameDataManager.Instance.hPetControllerCS.petData.id == 20002)
		{
			icon1.SetActive (false);
			icon2.SetActive (true);
			icon3.SetActive (false);
		}
		else if (GameDataManager.Instance.hPetControllerCS.petData.id == 20003)
		{
			icon1.SetActive (false);
			icon2.SetActive (false);
			icon3.SetActive (true);
		}
		StartCoroutine(Move());
	}

    public void PetSkillScale()
    {
        iTween.ScaleAdd(gameObject, new Vector3(0, 0, 0), 0.15f);
    }

    public void PetSkillMove()
    {
        // The target is the current transform.position plus 100 on x and 500 on y, reached in 0.8
        // seconds. At the same time iTween shrinks the object to zero.
        TweenPosition.Begin(gameObject, 0.8f, new Vector3(transform.position.x + 100, transform.position.y + 500, transform.position.z));
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.8f, "scale", new Vector3(0, 0, 0)));
    }

    public void PetSkillClose()
    {
        Destroy(gameObject);
    }

	private IEnumerator Move()
	{
		PetSkillScale ();
		yield return new WaitForSeconds (1f);
		PetSkillMove ();
		// The object is destroyed 0.6 seconds after the 0.8-second tweens start, so it disappears
		// before they finish.
		yield return new WaitForSeconds (0.6f);
		PetSkillClose ();
	}
}
