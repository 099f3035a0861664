// Stand-in for NGUI (renders nothing): rects, widgets, labels, sprites, textures, panels and the UI root as plain value holders.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }

	// The nearest rect above this one; a blank placeholder above without one holds the widget that the prefab has there.
	public UIRect parent
	{
		get
		{
			Transform above = transform.parent;
			if (above == null) return null;
			return above.gameObject.blank && above.GetComponent<UIRect>() == null ? above.GetComponent<UIWidget>() : above.GetComponentInParent<UIRect>();
		}
	}

	// Nothing is laid out on a screen, so anchors have nothing to follow.
	public void SetAnchor(GameObject go) { }
	public void SetAnchor(Transform t) { }
	public void UpdateAnchors() { }
	public void ResetAndUpdateAnchors() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft = 0, TopRight = 2, Left = 3, Center = 4, Right = 5 }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }
	public UIDrawCall drawCall { get { return null; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public void ResizeCollider() { }
	public void MarkAsChanged() { }
	public virtual void MakePixelPerfect() { }
}

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue;
}

public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }

	public Flip flip = Flip.Nothing;
	public bool invert;
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISpriteData { }

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIBasicSprite
{
	public string spriteName = "";

	public UIAtlas atlas { get; set; }

	// No atlas holds sprite data here, so no sprite is found.
	public UISpriteData GetAtlasSprite() { return null; }
}

public class UITexture : UIBasicSprite
{
	public bool fixedAspect;

	public Texture mainTexture { get; set; }

	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right }
}

public class UILabel : UIWidget
{
	string mText = "";
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public int fontSize = 16;
	public int maxLineCount;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	// Without clipping a panel sees the whole screen.
	public float width { get { return Screen.width; } }

	public void Invalidate(bool includeChildren) { }
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}
