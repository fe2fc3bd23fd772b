/*
 * A collision ability that freezes nearby constructions. On a hit, every Construction-layer
 * collider within radius is replaced by an ice copy. Sliced sprites become IceBlock with the same
 * dimensions, and plain sprites that are not TNT boxes become IceTriangle with the same scale. The
 * original is deactivated either way.
 */
using UnityEngine;

public class NinjaIceAction : NinjaCollisionAction {
	
	public float radius;
	

	public Construction IceBlock;
	public Construction IceTriangle;
	
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	public override void Action(Collision2D col)
	{
		base.Action(col);
		if(!isAction)
		{
			Collider2D[] obj = Physics2D.OverlapCircleAll(new Vector2(thisTransform.position.x, thisTransform.position.y), radius, 1 << LayerMask.NameToLayer ("Construction"));
			int i = obj.Length;
			// isAction is set only when something was found, so a hit with nothing in range leaves
			// it false.
			if(i>0)
				isAction = true;
			for (int k = 0; k < i; k++)
			{
				
				tk2dSlicedSprite squaresSlicedSprite = obj[k].GetComponent<tk2dSlicedSprite>();
				tk2dSprite triangleSprite = obj[k].GetComponent<tk2dSprite>();
				
				TNTBox tntBox = obj[k].GetComponent<TNTBox>();
				Construction construction = obj[k].GetComponent<Construction>();
				if(squaresSlicedSprite != null)
				{
					Construction createObj = Instantiate(IceBlock, construction.thisTransform.position, construction.thisTransform.rotation) as Construction;
					createObj.gameObject.SetActive(true);
					// Start is run right away rather than on the next frame, before thisTransform
					// is read below.
					createObj.Start();
					// Taking the original's parent keeps the ice copy in the same place in the
					// hierarchy.
					createObj.thisTransform.parent = construction.thisTransform.parent;
					 
					createObj.GetComponent<tk2dSlicedSprite>().dimensions = squaresSlicedSprite.dimensions;
				}else if(triangleSprite!= null && tntBox == null)
				{
					Construction createObj = Instantiate(IceTriangle, construction.thisTransform.position, construction.thisTransform.rotation) as Construction;
					createObj.gameObject.SetActive(true);
					createObj.Start();
					createObj.thisTransform.parent = construction.thisTransform.parent;
					 
					createObj.GetComponent<tk2dSprite>().scale = triangleSprite.scale;
				}
				// This runs for every collider found, so a TNT box or any object matching neither
				// case is deactivated without a replacement.
				construction.gameObject.SetActive(false);
			}
		}
	}
}
