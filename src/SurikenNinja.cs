/*
 * A ninja that only runs the base setup and requires a NinjaSurikenTapAction component.
 */
using UnityEngine;

[RequireComponent(typeof(NinjaSurikenTapAction))]
public class SurikenNinja : Ninja
{
	#region -= GameObject =-
	private void Awake()
	{
		base.Awake();
	}
	#endregion
}
