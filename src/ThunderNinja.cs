/*
 * A ninja whose Awake only runs the base setup, with no behaviour of its own.
 */
using UnityEngine;

public class ThunderNinja : Ninja
{
	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion
}
