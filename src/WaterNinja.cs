/*
 * A ninja whose Awake only runs the base setup; it declares mass and thisHit but no behaviour.
 */
using UnityEngine;

public class WaterNinja : Ninja
{
	private bool	thisHit;
	public float	mass	= 1f;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion
}
