// Stand-in for NGUI: its widgets and tweens keep the state a player sees (ToString shows it); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget {
	public string text = "";
	public override string ToString() { return text; }
}

public class UISlider : UIWidget {
	public float value;
	public override string ToString() { return "value " + value.ToString("0.##"); }
}

public class UITexture : UIWidget {
	public float fillAmount = 1;
	public override string ToString() { return "fill " + fillAmount.ToString("0.##") + ", angle " + transform.localEulerAngles.z; }
}

public class UITweener : UIWidget {
	// "idle" until played, then the way it plays.
	public string direction = "idle";
	public void PlayForward() { direction = "forward"; }
	public void Toggle() { direction = direction == "forward" ? "reverse" : "forward"; }
	public override string ToString() { return direction; }
}

public class TweenPosition : UITweener { }

public class TweenColor : UITweener { }

public static class NGUITools {
	public static GameObject AddChild(GameObject parent) {
		var child = new GameObject("GameObject");
		child.transform.parent = parent.transform;
		return child;
	}
}
