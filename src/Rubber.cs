/*
 * Draws a two-point LineRenderer band from a fixed start to a moving target. Awake records both
 * ends with z set to 0 and sets the width to MaxHeight. On every FixedUpdate, Stretch recomputes
 * length and lengthPercent and moves the line's end to the target.
 */
using UnityEngine;
using System.Collections;

public class Rubber : MonoBehaviour
{
    public GameObject beginObject;

    public Vector3 begin;
    public Vector3 end;
    
    public LineRenderer rubber;

    public float MaxLength;
    public float MaxHeight;
    public float rubberHeight;

    public Quaternion angle;
    public float length;
    public float lengthPercent;

    public GameObject target;

    // Use this for initialization
    private void Awake()
    {
      // begin is captured only once, so later movement of beginObject does not move the start of
      // the line.
      begin = new Vector3(beginObject.transform.position.x, beginObject.transform.position.y , 0);
      end = new Vector3(target.transform.position.x, target.transform.position.y, 0);
      
      rubberHeight = MaxHeight;

      rubber.SetWidth(MaxHeight, MaxHeight);
      
      rubber.SetPosition(0, begin);
      rubber.SetPosition(1, end);
      
    }

    public void Stretch()
    {
      
      Vector3 thisMid = target.transform.position;
      // The world distance is scaled by Util.PixelsPerMeter, then passed with MaxLength to
      // Util.ValueToPercent.
      length = (Vector3.Distance(thisMid, begin) * Util.PixelsPerMeter());
      
      lengthPercent = Util.ValueToPercent(length, MaxLength);
      
      // Unlike in Awake, end keeps the target's z here.
      end = target.transform.position;

      rubber.SetPosition(1, end);

    }

    public void Shot()
    {
    }
    
    private void FixedUpdate()
    {
      Stretch();
    }

    private void TouchDown(System.Collections.ArrayList touches)
    {
    }

    private void TouchUp()
    {
    }

}
