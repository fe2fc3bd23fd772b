// Stand-in for the 2D Toolkit plug-in: sprites that hold the name they show, and the camera with
// its zoom. There is no art and nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	// Without art a sprite collection is only names. Each name gets an id the first time it is
	// asked for and keeps it in every sprite; id 0 is the empty name of a sprite never set.
	private static readonly List<string> names = new List<string> { "" };

	// The sprite shown, by id: the name it holds is names[spriteId].
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string spriteName) { spriteId = GetSpriteIdByName(spriteName); }

	public int GetSpriteIdByName(string spriteName)
	{
		int id = names.IndexOf(spriteName);
		if (id >= 0) return id;
		names.Add(spriteName);
		return names.Count - 1;
	}

	// The size in world units before the object's own scale: a plain sprite is one unit a side.
	internal virtual Vector3 Size { get { return new Vector3(scale.x, scale.y, 0); } }

	// Sliced and tiled sprites are sized in pixels of a collection of 100 pixels a unit.
	internal Vector3 PixelSize(Vector2 dimensions)
	{
		return new Vector3(dimensions.x / 100 * scale.x, dimensions.y / 100 * scale.y, 0);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;

	internal override Vector3 Size { get { return PixelSize(dimensions); } }
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions;

	internal override Vector3 Size { get { return PixelSize(dimensions); } }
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
