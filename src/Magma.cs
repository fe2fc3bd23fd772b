/*
 * A magma block with health 8 and score 200, which takes its wooden_v sprite pair from its
 * starting sprite.
 */
using UnityEngine;

public class Magma : Construction
{

  // Use this for initialization
  void Awake()
  {
    type = ConstructionType.Magma;
    // health is set before base.Start, which copies it into currentHealth; the sprites change at 5
    // and at 2.
    health = 8;
    base.Start();
    score = 200;
  }

  void Start()
  {
    if (image.spriteId == image.GetSpriteIdByName("wooden_v_05"))
    {
      sprites[0] = "wooden_v_05";
      sprites[1] = "wooden_v_06";
    }
    else
    {
      sprites[0] = "wooden_v_01";
      sprites[1] = "wooden_v_02";
    }
  }
}
