/*
 * Randomises an enemy's clothing. Start fills three six-entry tables of sprite names for the left
 * arm, right arm and kimono. ChangeSprite then draws a single index and applies that row to the
 * three tk2d sprites, so the arms and kimono always match.
 */
using UnityEngine;

public class StrongEnemy : MonoBehaviour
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
    // The tables are filled here because ChangeSprite, called at the end of Start, reads all three
    // of them.
    leftArmSpriteNames[0] = "HandLSBk";
    leftArmSpriteNames[1] = "HandLSBl";
    leftArmSpriteNames[2] = "HandLSG";
    leftArmSpriteNames[3] = "HandLSR";
    leftArmSpriteNames[4] = "HandLSW";
    leftArmSpriteNames[5] = "HandLSY";

    rightArmSpriteNames[0] = "HandRSBk";
    rightArmSpriteNames[1] = "HandRSBl";
    rightArmSpriteNames[2] = "HandRSG";
    rightArmSpriteNames[3] = "HandRSR";
    rightArmSpriteNames[4] = "HandRSW";
    rightArmSpriteNames[5] = "HandRSY";

    kimonoSpriteNames[0] = "KimonoSBk";
    kimonoSpriteNames[1] = "KimonoSBl";
    kimonoSpriteNames[2] = "KimonoSG";
    kimonoSpriteNames[3] = "KimonoSR";
    kimonoSpriteNames[4] = "KimonoSW";
    kimonoSpriteNames[5] = "KimonoSY";

    ChangeSprite();
  }

  private void ChangeSprite()
  {
    // Integer Random.Range excludes 6, so _r is 0 to 5 and stays inside the tables.
    var _r = Random.Range(0, 6);
    leftArm.SetSprite(leftArmSpriteNames[_r]);
    rightArm.SetSprite(rightArmSpriteNames[_r]);
    kimono.SetSprite(kimonoSpriteNames[_r]);
  }
}
