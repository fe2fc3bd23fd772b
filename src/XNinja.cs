/*
 * Stands in for a random other ninja: Start reruns the base Awake, copies a random scene ninja not
 * of type XNinja and hides the copy; Shot puts the copy in this ninja's slot of the level
 * manager's list, launches it from this ninja's position and velocity, hands it to the catapult
 * and camera, and hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class XNinja : Ninja
{
	private Ninja			selectedNinja;
	private LevelManager	levelManager;

	public List<Ninja>		ninjasList;
	public float			mass = 1f;

	#region -= GameObject =-
	private void Start()
	{
		Awake();
		levelManager = FindObjectOfType<LevelManager>();
		Ninja[] ninjasArray = FindObjectsOfType<Ninja>();

		int L = ninjasArray.Length;
		for (int i = 0; i < L; i++)
		{
			if (ninjasArray[i].type != NinjaType.XNinja)
			{
				ninjasList.Add(ninjasArray[i]);
			}
		}

		int rand = Random.Range(0, ninjasList.Count);
		selectedNinja = Instantiate(ninjasList[rand]) as Ninja;
		selectedNinja.gameObject.SetActive(false);
	}

	public override void Shot ()
	{
		// This ninja must already be in levelManager.ninjasList.
		levelManager.ninjasList[levelManager.ninjasList.IndexOf(this)] = selectedNinja;
		selectedNinja.gameObject.SetActive(true);
		selectedNinja.Shot();
		selectedNinja.thisRigidbody2D.isKinematic = false;
		selectedNinja.thisTransform.position = thisTransform.position;
		selectedNinja.thisRigidbody2D.velocity = thisRigidbody2D.velocity;
		thisTransform.gameObject.SetActive(false);
		catapult.ninja = selectedNinja;
		Messenger.Broadcast("ChangeCameraTarget", selectedNinja.thisTransform);
	}
	#endregion
}
