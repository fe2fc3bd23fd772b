/*
 * A stone block with health 6 and score 150, whose damage sprites are picked from its starting
 * sprite.
 */
using UnityEngine;

public class Stone : Construction
{

  // Use this for initialization
  void Awake()
  {
    type = ConstructionType.Stone;
    health = 6;
    // Calling base.Start in Awake caches image, which Start needs before it compares spriteId.
    base.Start();
    score = 150;
  }

  void Start()
  {
    if (image.spriteId == image.GetSpriteIdByName("stone_04"))
    {
      sprites[0] = "stone_05";
      sprites[1] = "stone_06";
    }
    else
    {
      sprites[0] = "stone_01";
      sprites[1] = "stone_02";
    }
  }
}
