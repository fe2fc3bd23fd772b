/*
 * Sets the mouth sprite on this object's tk2dSprite from a MouthType; a value without a case
 * leaves the sprite unchanged.
 */
using UnityEngine;

public class GuiMouth : MonoBehaviour {

  public MouthType currentMouth;
  
  tk2dSprite sprite;

  /// <summary>
  /// SetMouth relies on the sprite cached here, so it works only after Awake.
  /// </summary>
  void Awake()
  {
    sprite = gameObject.GetComponent<tk2dSprite>();
  }

  public void SetMouth(MouthType type)
  {
    switch (type)
    {
      case MouthType.Angry:
        sprite.SetSprite("MouthAngry1");
        break;
      case MouthType.Happy:
        sprite.SetSprite("MouthSmile2");
        break;
      case MouthType.Original:
        sprite.SetSprite("MouthNormal");
        break;
      case MouthType.Sad:
        sprite.SetSprite("MouthSad");
        break;
    }
  }
}
