/*
 * After marking both messages permanent, it moves this object 60 units down in local y on
 * "BannerOpened" and back on "BannerClosed".
 */
using UnityEngine;

public class ScoreAnchorController : MonoBehaviour 
{
	private Transform thisTransform;
	private float yPos;

	private void Awake ()
	{
		Messenger.MarkAsPermanent("BannerOpened");
		Messenger.AddListener ("BannerOpened", BannerOpened);

		Messenger.MarkAsPermanent("BannerClosed");
		Messenger.AddListener ("BannerClosed", BannerClosed);

		thisTransform = transform;
		// Both handlers work from this starting y, so repeated opens do not stack.
		yPos = thisTransform.localPosition.y;
	}

	private void OnDestroy ()
	{
		Messenger.RemoveListener ("BannerOpened", BannerOpened);
		Messenger.RemoveListener ("BannerClosed", BannerClosed);
	}

	private void BannerOpened()
	{
		Debug.Log ("BannerOpened2");
		thisTransform.localPosition = new Vector3 (thisTransform.localPosition.x, yPos-60, thisTransform.localPosition.z);
	}

	private void BannerClosed()
	{
		Debug.Log ("BannerClosed2");
		thisTransform.localPosition = new Vector3 (thisTransform.localPosition.x, yPos, thisTransform.localPosition.z);
	}
}
