/*
 * A ninja that declares a Bomb field and requires a ProjectileDown component; its Awake only runs
 * the base setup.
 */
using UnityEngine;

[RequireComponent(typeof(ProjectileDown))]
public class BombNinja : Ninja
{
	protected Bomb	bomb;

	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion
}
