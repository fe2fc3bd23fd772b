/*
 * While the ninja sits InHolder, redraws its predicted flight every physics step from getXY points
 * 15 steps apart, stopping at the first segment that touches anything outside the Ninja layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrajectoryNinja : Ninja
{
	public LineRenderer	trajectory;
	public Vector2		startVelocity	= new Vector2();
	public Vector2		startPoint		= new Vector2();

	private float		_t				= 0.01666666668f;

	private void FixedUpdate()
	{
		if (Status == NinjaStatus.InHolder)
		{
			DisplayTrajectoryLineRenderer2(0.5f);
		}
	}

	public float getX(float t)	{
		return -(throvSpeedVector.x) * t + thisTransform.position.x;
	}

	public float getY(float t)	{
		return ((0.5f * Physics2D.gravity.y * t * t) - (throvSpeedVector.y * t) + thisTransform.position.y);
	}

	/// <summary>
	/// Position after n steps of _t, a 60th of a second, from velocity -throvSpeedVector; gravity
	/// adds (n² + n) / 2 · _t² · g, so n = 15 is 0.25 s with a 120 · _t² · g term.
	/// </summary>
	public Vector2 getXY(int n)	{
		return	new Vector2(thisTransform.position.x, thisTransform.position.y) +
			(n * (_t * -throvSpeedVector)) +
				(0.5f * ((n * n) + n) * (_t * _t) * Physics2D.gravity);
    }
	
	#region -= DisplayTrajectoryLineRenderer2 =-
	private void DisplayTrajectoryLineRenderer2(float distance)
	{
		int	count = 25;
		List <Vector2> list = new List<Vector2>();

		list.Add(thisTransform.position);

		for (int i = 1; i < count; i++)
		{
			list.Add(getXY(i*15));
			RaycastHit2D hit;
			hit = Physics2D.Linecast (list[i-1], list[i], ~(1 << LayerMask.NameToLayer("Ninja")));
			// The hitting segment keeps its end point, so the line ends just past the obstacle.
			if (hit.collider != null)
				break;
		}
		
		
		trajectory.SetVertexCount(list.Count);
		
		for (int i = 0; i < list.Count; i++)
			trajectory.SetPosition(i, list[i]);
	}
	#endregion
}
