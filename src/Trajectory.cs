/*
 * Records and draws the path of the ninja launched by the parent Catapult. A CatapultShot message
 * clears the line, seeds it with the ninja's start position and samples its position every 0.2
 * seconds. The first NinjaCollision or Ninja die message stops sampling and replaces the last
 * point with the current position. If that message concerns the tracked ninja, the points are then
 * copied into the LineRenderer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trajectory : MonoBehaviour {

  protected Ninja ninja;
  protected Catapult catapult;
  private List<Vector3> points;
 
  public LineRenderer trajectory;
 
  private bool calculate;
  private Transform thisTransform;
  private float _t = 0.016666668f;
  
  void Start () {
	  thisTransform = transform;
	  trajectory = GetComponent<LineRenderer>();
	  catapult = GetComponentInParent<Catapult>();
	  
	  Messenger.MarkAsPermanent("CatapultShot");
	  Messenger.AddListener("CatapultShot", StartCalculate);
	  Messenger.AddListener<Ninja, float>("NinjaCollision", DrawTrajectory);
	  Messenger.AddListener<Ninja, int>("Ninja die", DrawTrajectory2);
  }

  private void OnDestroy()
  {
    StopCoroutine("StartCalculateI");
    Messenger.RemoveListener<Ninja, float>("NinjaCollision", DrawTrajectory);
    Messenger.RemoveListener("CatapultShot", StartCalculate);
  }

  private void ClearPoints()
  {
    points = new List<Vector3>();
    if (trajectory != null)
    {
      trajectory.SetVertexCount(0);
    }
  }

  private void StartCalculate()
  {
    calculate = true;
    ClearPoints();
    if (catapult.ninja)
    {
      points.Add(catapult.ninja.thisStartPosition);
    }
    
    // ninja is set after the coroutine starts, which works because the first sample waits 0.2
    // seconds.
    if (this!=null)
      StartCoroutine("StartCalculateI");
    
    ninja = catapult.ninja;
  }

  private void StopCalculate()
  {
    if (catapult.ninja && calculate)
    {
      // This runs only while calculate is true, so a death that follows a collision keeps the
      // earlier end point.
      points[points.Count - 1] = ninja.thisTransform.position;
    }
    calculate = false;
  }

  private IEnumerator StartCalculateI()
  {
    
  while (true)
  {
     yield return new WaitForSeconds(0.2f);
     
      // Sampling continues while Count is 50 or less, so the line holds at most 51 points, the
      // start point included.
      if (points.Count > 50 || !calculate)
        break;
      
      AddPoint(new Vector2(catapult.ninja.thisTransform.position.x,catapult.ninja.thisTransform.position.y));
     
    }
  }


  private void AddPoint(Vector2 pointPosition)
  {
    points.Add(catapult.ninja.thisTransform.position);
  }

  private void DrawTrajectory2(Ninja n, int score)
  {
    // The score is dropped, so a death draws the path the same way a collision does.
    DrawTrajectory(n,0);
  }

  private void DrawTrajectory(Ninja n, float _speed)
  {
    StopCalculate();
    if (ninja == n)
    {
      int k = points.Count;
      trajectory.SetVertexCount(k);
      for (int i = 0; i < k; i++)
      {
        trajectory.SetPosition(i, points[i]);
      }
    }
  }
}
