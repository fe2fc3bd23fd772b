/*
 * An ice block with health 2 and score 50, whose damage sprites are chosen from its starting
 * sprite.
 */
using UnityEngine;

public class Ice : Construction
{

  // Use this for initialization
  void Awake()
  {
    type = ConstructionType.Ice;
    health = 2;
    base.Start();
    score = 50;
  }

  /// <summary>
  /// With health 2, ChangeImage switches to sprites[0] only at currentHealth 1.
  /// </summary>
  void Start()
  {
    if (image.spriteId == image.GetSpriteIdByName("ice_03"))
    {
      sprites[0] = "ice_04";
      sprites[1] = "ice_04";
    }
    else
    {
      sprites[0] = "ice_01";
      sprites[1] = "ice_02";
    }
  }
}
