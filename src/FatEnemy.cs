/*
 * Dresses an enemy in a random matching outfit. Start fills three six-entry tables of sprite
 * names, one each for the left arm, right arm and kimono. ChangeSprite then draws one index and
 * applies it to all three tk2d sprites.
 */
using UnityEngine;

public class FatEnemy : MonoBehaviour
{

  public tk2dBaseSprite leftArm;
  public tk2dBaseSprite rightArm;
  public tk2dBaseSprite kimono;
  public bool randomClothes = true;
  private string[] leftArmSpriteNames = new string[6]; 
  private string[] rightArmSpriteNames = new string[6]; 
  private string[] kimonoSpriteNames = new string[6];


	// Use this for initialization
	void Start ()
	{
	  // The tables must be filled before ChangeSprite reads them at the end of Start.
	  leftArmSpriteNames[0] = "HandLFBk";
	  leftArmSpriteNames[1] = "HandLFBl";
	  leftArmSpriteNames[2] = "HandLFG";
	  leftArmSpriteNames[3] = "HandLFR";
	  leftArmSpriteNames[4] = "HandLFW";
	  leftArmSpriteNames[5] = "HandLFY";

	  rightArmSpriteNames[0] = "HandRFBk";
	  rightArmSpriteNames[1] = "HandRFBl";
	  rightArmSpriteNames[2] = "HandRFG";
	  rightArmSpriteNames[3] = "HandRFR";
	  rightArmSpriteNames[4] = "HandRFW";
	  rightArmSpriteNames[5] = "HandRFY";

	  kimonoSpriteNames[0] = "KimonoFBk";
	  kimonoSpriteNames[1] = "KimonoFBl";
	  kimonoSpriteNames[2] = "KimonoFG";
	  kimonoSpriteNames[3] = "KimonoFR";
	  kimonoSpriteNames[4] = "KimonoFW";
	  kimonoSpriteNames[5] = "KimonoFY";

	  ChangeSprite();
	}

  /// <summary>
  /// Random.Range with integer bounds excludes 6, so _r is 0 to 5, and sharing one index keeps the
  /// three pieces from the same set.
  /// </summary>
  private void ChangeSprite()
  {
    var _r = Random.Range(0, 6);
    leftArm.SetSprite(leftArmSpriteNames[_r]);
    rightArm.SetSprite(rightArmSpriteNames[_r]);
    kimono.SetSprite(kimonoSpriteNames[_r]);
  }
}
