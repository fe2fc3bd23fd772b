// Stand-in for the 2D Toolkit plug-in: sprites that hold the name they show, and the camera with
// its zoom. There is no art and nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string spriteName) { }
	public int GetSpriteIdByName(string spriteName) { return 0; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

/// <summary>
/// The camera with its zoom: at ZoomFactor 1 one world unit shows as orthographicPixelsPerMeter
/// screen pixels, at 2 as twice as many. The zoom drives the Camera on the same object.
/// </summary>
public class tk2dCamera : MonoBehaviour
{
	private float zoomFactor = 1;
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

	public float ZoomFactor
	{
		get { return zoomFactor; }
		set
		{
			zoomFactor = value;
			Apply();
		}
	}

	/// <summary>The visible world rectangle at the current zoom, relative to the camera's position.</summary>
	public Rect ScreenExtents
	{
		get
		{
			float halfHeight = HalfHeight;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Rect(-halfWidth, -halfHeight, 2 * halfWidth, 2 * halfHeight);
		}
	}

	private float HalfHeight { get { return Screen.height / 2f / (CameraSettings.orthographicPixelsPerMeter * zoomFactor); } }

	private void Awake() { Apply(); }

	private void Apply()
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null) cam.orthographicSize = HalfHeight;
	}
}

public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100;
}
