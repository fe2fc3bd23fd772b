/*
 * Picks left arm, right arm and kimono sprites together: Start fills three parallel name tables,
 * seeds the random generator and draws one index shared by all three, then ChangeSpriteTimer keeps
 * redrawing when changeWithTime is set.
 */
using UnityEngine;
using System.Collections;

public class RandomNinjaSprite : MonoBehaviour
{
	public tk2dBaseSprite	leftArm;
	public tk2dBaseSprite	rightArm;
	public tk2dBaseSprite	kimono;

	public int				seed;
	public bool				changeWithTime = true;
	public float			time			= 0.8f;

	/// <summary>
	/// Entry i of each table belongs with entry i of the others, since ChangeSprite uses one index
	/// for all three.
	/// </summary>
	private string[]		leftArmSpriteNames	= new string[6];
	private string[]		rightArmSpriteNames	= new string[6];
	private string[]		kimonoSpriteNames	= new string[6];

	#region -= GameObject =-
	private void Start()
	{
		leftArmSpriteNames[0] = "HandLOBk";
		leftArmSpriteNames[1] = "HandLOBl";
		leftArmSpriteNames[2] = "HandLOG";
		leftArmSpriteNames[3] = "HandLOR";
		leftArmSpriteNames[4] = "HandLOW";
		leftArmSpriteNames[5] = "HandLOY";

		rightArmSpriteNames[0] = "HandROBk";
		rightArmSpriteNames[1] = "HandROBl";
		rightArmSpriteNames[2] = "HandROG";
		rightArmSpriteNames[3] = "HandROR";
		rightArmSpriteNames[4] = "HandROW";
		rightArmSpriteNames[5] = "HandROY";

		kimonoSpriteNames[0] = "KimonoOBk";
		kimonoSpriteNames[1] = "KimonoOBl";
		kimonoSpriteNames[2] = "KimonoOG";
		kimonoSpriteNames[3] = "KimonoOR";
		kimonoSpriteNames[4] = "KimonoOW";
		kimonoSpriteNames[5] = "KimonoOY";

		// Random.seed sets the shared generator, so ninjas with equal seeds draw the same first
		// index, and later random calls anywhere follow from it.
		Random.seed = seed;

		ChangeSprite();
		if (changeWithTime)
			base.StartCoroutine("ChangeSpriteTimer");
	}
	#endregion

	private void ChangeSprite()
	{
		// Range(0, 6) yields 0 to 5, one of the six table entries.
		int	rand = Random.Range(0, 6);
		leftArm.SetSprite(leftArmSpriteNames[rand]);
		rightArm.SetSprite(rightArmSpriteNames[rand]);
		kimono.SetSprite(kimonoSpriteNames[rand]);
	}

	#region -= ChangeSpriteTimer =-
	private IEnumerator ChangeSpriteTimer()
	{
		while (true)
		{			
			// Changes the colours every time seconds.
			yield return new WaitForSeconds (time);
			ChangeSprite();
		}
	}
	#endregion
}
