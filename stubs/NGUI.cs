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
	public bool startsActive;
	private bool state;

	// Before its Start a toggle shows, and is set through, the state it starts with.
	public bool value
	{
		get { return started ? state : startsActive; }
		set { Set(value); }
	}

	public void Set(bool state)
	{
		if (started) this.state = state;
		else startsActive = state;
	}

	private void Start() { state = startsActive; }
}

// Lays out its children as a scrolling list; nothing is drawn, so it is only their parent.
public class UIWrapContent : MonoBehaviour
{
}

// Plays its sound when its widget is clicked, while enabled; nothing is heard.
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
	// Kept in the saved prefs, as NGUI keeps it, so a chosen language lasts; "English" until then.
	public static string language
	{
		get { return PlayerPrefs.GetString("Language", "English"); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}
