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

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1;
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

	public Rect ScreenExtents { get { return new Rect(); } }
}

public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100;
}
