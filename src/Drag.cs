/*
 * StartDrag attaches a new SpringJoint to this object and keeps a reference to it.
 */
using UnityEngine;

public class Drag : MonoBehaviour {

	private SpringJoint sJ;

	void StartDrag ()
	    {
		     sJ = gameObject.AddComponent<SpringJoint>();
	    }
}
