/*
 * Gives an enemy a random matching outfit. Start fills the left arm, right arm and kimono name
 * tables with six entries each, then calls ChangeSprite. ChangeSprite picks one index and sets
 * that entry on all three tk2d sprites, so the pieces always come from the same row.
 */
using UnityEngine;

public class OriginalEnemy : MonoBehaviour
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
    // Every table entry must be set before ChangeSprite runs, because it indexes all three tables.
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

    ChangeSprite();
  }

  /// <summary>
  /// The integer Random.Range returns 0 to 5, which matches the six-entry tables.
  /// </summary>
  private void ChangeSprite()
  {
    var _r = Random.Range(0, 6);
    leftArm.SetSprite(leftArmSpriteNames[_r]);
    rightArm.SetSprite(rightArmSpriteNames[_r]);
    kimono.SetSprite(kimonoSpriteNames[_r]);
  }
}
