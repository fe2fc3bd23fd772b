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

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;

	public void Toggle() { }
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
