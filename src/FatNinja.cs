/*
 * A ninja whose Awake, after the base setup, sets its rigidbody's mass from the mass field.
 */
using UnityEngine;

public class FatNinja : Ninja
{
	public float	mass = 1f;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();

		if (gameObject.GetComponent<Rigidbody2D>())
		{
			gameObject.GetComponent<Rigidbody2D>().mass = mass;
		}
	}
	#endregion
}
