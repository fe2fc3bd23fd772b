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

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;

	public void Toggle() { }
}

public static class Localization
{
	public static string language = "English";
}
