// Stand-in for the NGUI plug-in: the widgets, toggles, sounds and the localization the menus use.
// Nothing is drawn; a widget holds what it would show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	public bool startsActive;

	public void Set(bool state) { value = state; }
}

public class UIWrapContent : MonoBehaviour
{
}

public class UIPlaySound : MonoBehaviour
{
}

// Slides its object's local position between from (factor 0) and to (factor 1) over duration.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;

	private float factor;
	private float direction;

	// Plays toward the other end: forward from the start, back once it has moved forward.
	public void Toggle()
	{
		direction = factor > 0 ? -1 : 1;
		enabled = true;
	}

	private void Update()
	{
		if (direction == 0) return;
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		transform.localPosition = Vector3.Lerp(from, to, factor);
		if (factor == 0 || factor == 1) direction = 0;
	}
}

public static class Localization
{
	public static string language = "English";
}
