/*
 * A wood block with health 4 and score 100, whose damage sprites are picked from its starting
 * sprite.
 */
using UnityEngine;

public class Wood : Construction {

  // Use this for initialization
	void Awake ()
	{
	  type = ConstructionType.Wood;
	  health = 4;
	  base.Start();
	  score = 100;
	}

	/// <summary>
	/// With health 4, the sprite changes to sprites[0] at currentHealth 2 and to sprites[1] at 1.
	/// </summary>
	void Start()
	{
	  if (image.spriteId == image.GetSpriteIdByName("wooden_05"))
	  {
	    sprites[0] = "wooden_05";
	    sprites[1] = "wooden_06";
	  }
	  else
	  {
	    sprites[0] = "wooden_01";
	    sprites[1] = "wooden_02";
	  }
	}
	
}
