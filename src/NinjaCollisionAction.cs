/*
 * Base class for ninja abilities triggered by a 2D collision. Start caches the transform and the
 * Ninja component. Each qualifying collision spawns the effect and calls the virtual Action while
 * actionCount is positive. The subclasses shown override Action and call base.Start from their own
 * Start.
 */
using UnityEngine;

public class NinjaCollisionAction : MonoBehaviour {
	
	public Ninja ninja;
	public Transform thisTransform;
	public GameObject effect;
	protected bool isAction = false;
	public int actionCount = 1;
	
	// Use this for initialization
	public void Start () {
		thisTransform = transform;
		ninja = thisTransform.GetComponent<Ninja>();
	}
	
	public virtual void Action(Collision2D col)
	{
	}

	void OnCollisionEnter2D(Collision2D col){
		// Ignores collisions while the ninja waits or sits in the holder.
		if(ninja.Status != NinjaStatus.Shooted && ninja.Status!=NinjaStatus.InHolder)
		{
			if(actionCount > 0)
			{
				SpawnEffect();
				Action(col);
			}
			// The count drops on every qualifying hit, even below zero, so with the default of 1
			// only the first hit acts.
			actionCount--;
		}
	}
	
	/// <summary>
	/// Returns the spawned copy, or null when no effect is set.
	/// </summary>
	public GameObject SpawnEffect()
	{
		if(effect != null)
		{
			GameObject spawnEffect = Instantiate(effect , thisTransform.position , thisTransform.rotation) as GameObject;
			spawnEffect.SetActive(true);
			return spawnEffect;
		}else
		{
			return null;
		}
	}
}
