// Stand-in for NGUI's widgets: only the members that the scripts use.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public Color color = new Color( 1f, 1f, 1f );
	public int width = 100;
	public int height = 100;
}

public class UIButtonColor : MonoBehaviour {
	public enum State {
		Normal,
		Hover,
		Pressed,
		Disabled
	}

	public State state;
}

public class UIButton : UIButtonColor {}
