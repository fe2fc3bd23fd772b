// Stand-in for the iTween plug-in and its MoveTo extension: tweens of position, rotation and scale,
// shakes, and the oncomplete callback sent by name, run on the engine's steps.
using System.Collections;
using UnityEngine;

public enum EaseType { linear, easeInBack, easeOutBack }

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeInCubic, easeInOutQuint, easeOutElastic }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { }
	public static void MoveBy(GameObject target, Hashtable args) { }
	public static void RotateTo(GameObject target, Hashtable args) { }
	public static void RotateBy(GameObject target, Vector3 amount, float time) { }
	public static void ScaleTo(GameObject target, Hashtable args) { }
	public static void ShakePosition(GameObject target, Hashtable args) { }
	public static void ShakeRotation(GameObject target, Hashtable args) { }
	public static void Stop(GameObject target) { }
}

public static class MoveToExtension
{
	public static void MoveTo(this GameObject target, Vector3 position, float time, float delay, EaseType easeType) { }
}
