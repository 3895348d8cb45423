// Stand-in for NGUI 3: the widgets, events and tweens the game calls; they hold their state and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public void SetRect(float x, float y, float width, float height) { }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIPanel : UIRect
{
	public int startingRenderQueue = 3000;
	public Vector2 clipOffset;
	public int depth;
}

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	string mNormalSprite;

	// Enabled means the collider takes clicks (the component itself when there is no collider); the sprite shows the state.
	public bool isEnabled
	{
		get { Collider c = gameObject.collider; return enabled && (c == null || c.enabled); }
		set
		{
			Collider c = gameObject.collider;
			if (c != null) c.enabled = value; else enabled = value;
			ShowSprite(value ? mNormalSprite : disabledSprite);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set { mNormalSprite = value; if (isEnabled) ShowSprite(value); }
	}

	void ShowSprite(string name)
	{
		UISprite s = GetComponent<UISprite>();
		if (s != null && !string.IsNullOrEmpty(name)) s.spriteName = name;
	}
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

public class UIProgressBar : MonoBehaviour
{
	public float value = 1f;
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	bool mValue;
	bool mStarted;

	// Before Start the value is what the toggle starts with; Start applies startsActive.
	public bool value
	{
		get { return mValue; }
		set { mValue = value; if (!mStarted) startsActive = value; }
	}

	void Start() { mStarted = true; mValue = startsActive; }

	// A tap flips the value; being the toggle's own, it runs before the click's listeners added later.
	void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UITextList : MonoBehaviour
{
	List<string> mLines = new List<string>();

	public void Add(string text) { mLines.Add(text); }

	public void Clear() { mLines.Clear(); }
}

public class UIScrollView : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// Sets the target's active state on a tap: how the editor wires a close button to its panel.
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick() { if (target != null) target.SetActive(state); }
}

public class UIDragDropItem : MonoBehaviour
{
	protected virtual void OnDragDropRelease(GameObject surface) { }
}

// Tweens jump to their end (or start) value at once.
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;

	public void PlayForward() { enabled = true; Sample(true); }

	public void ResetToBeginning() { Sample(false); }

	protected virtual void Sample(bool atEnd) { }

	void PlayTweenToEnd(bool forward) { enabled = true; Sample(forward); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(bool atEnd) { transform.localPosition = atEnd ? to : from; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(bool atEnd)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = atEnd ? to : from;
	}
}

public class TweenScale : UITweener { }

public class TweenRotation : UITweener { }

public class TweenAlpha : UITweener { }

// Plays every tween on its object and the objects below it.
public class UIPlayTween : MonoBehaviour
{
	public void Play(bool forward) { Play(transform, forward); }

	static void Play(Transform t, bool forward)
	{
		t.gameObject.SendMessage("PlayTweenToEnd", forward, SendMessageOptions.DontRequireReceiver);
		foreach (Transform child in t) Play(child, forward);
	}
}

public static class NGUITools
{
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : Random.Range(min, max + 1);
	}
}
