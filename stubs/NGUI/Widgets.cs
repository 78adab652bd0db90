// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UIAtlas, UITexture, UILabel):
// plain data holders for what is drawn (text, sprite names, colours, sizes, depth), with the sizes,
// corners and alpha that the game's layout code reads back. Labels measure text with a fixed
// character width (half the font size) and line height (the font size).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	GameObject mGo;
	Transform mTrans;

	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public abstract float alpha { get; set; }

	/// <summary>Own alpha times the alpha of the panels it is under.</summary>
	public virtual float finalAlpha
	{
		get
		{
			UIPanel p = NGUITools.FindInParents<UIPanel>(this is UIPanel ? cachedTransform.parent : cachedTransform);
			return alpha * (p != null ? p.finalAlpha : 1f);
		}
	}

	/// <summary>Anchors are not simulated; layout set by the game stays as it is.</summary>
	public void UpdateAnchors() { }

	public void Update() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }

	public int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>Changing the pivot keeps the widget's rectangle where it is, moving the transform.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			Vector3 before = cachedTransform.TransformPoint(LocalCorner0());
			mPivot = value;
			Vector3 after = cachedTransform.TransformPoint(LocalCorner0());
			Vector3 pos = cachedTransform.position;
			pos.x += before.x - after.x;
			pos.y += before.y - after.y;
			cachedTransform.position = pos;
		}
	}

	/// <summary>Pivot as a fraction of the size: (0,0) bottom-left, (1,1) top-right.</summary>
	internal Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	Vector3 LocalCorner0()
	{
		Vector2 po = pivotOffset;
		return new Vector3(-po.x * mWidth, -po.y * mHeight, 0f);
	}

	/// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	internal Vector3[] worldCorners
	{
		get
		{
			Vector3 c0 = LocalCorner0();
			float x0 = c0.x, y0 = c0.y, x1 = x0 + mWidth, y1 = y0 + mHeight;
			Transform t = cachedTransform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(x0, y0, 0f)),
				t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y0, 0f)),
			};
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Nothing is drawn, so there is no native size to snap to by default.</summary>
	public virtual void MakePixelPerfect() { }

	/// <summary>Sizes a BoxCollider on the same object to the widget's rectangle.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector3 c0 = LocalCorner0();
		box.center = new Vector3(c0.x + mWidth * 0.5f, c0.y + mHeight * 0.5f, box.center.z);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}

public class UIAtlas : MonoBehaviour
{
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public Type type { get { return mType; } set { mType = value; } }

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public override void MakePixelPerfect()
	{
		if (mTexture != null)
			SetDimensions(mTexture.width, mTexture.height);
	}
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	/// <summary>
	/// The project's addition: the string table the labels read their text from. The game sets it;
	/// ResetText (and a label's first Awake with no text) reads StringTableID through it.
	/// </summary>
	public static Func<string, string> StringTableLookup;

	/// <summary>The project's addition: the id of the string-table row this label shows (empty: none).</summary>
	public string StringTableID = "";

	[SerializeField] string mText = "";
	/// <summary>The project's addition: the game's font, a blank placeholder that every label carries unless it is given another.</summary>
	public static Font GameFont { get { return Resources.Load<Font>("GameFont"); } }

	[SerializeField] Font mTrueTypeFont = GameFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	void Awake()
	{
		if (string.IsNullOrEmpty(mText))
			ResetText();
	}

	public void ResetText()
	{
		if (!string.IsNullOrEmpty(StringTableID) && StringTableLookup != null)
			text = StringTableLookup(StringTableID);
	}

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			FitToText();
		}
	}

	/// <summary>Text as printed; nothing is wrapped here, so it is the text itself.</summary>
	public string processedText { get { return mText; } }

	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }

	public int fontSize { get { return mFontSize; } set { mFontSize = value; FitToText(); } }

	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; FitToText(); } }

	/// <summary>The printed size of the text: half the font size per character, the font size per line.</summary>
	internal Vector2 printedSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			return new Vector2((float)Math.Ceiling(longest * mFontSize * 0.5f), lines.Length * mFontSize);
		}
	}

	void FitToText()
	{
		Vector2 size = printedSize;
		if (mOverflow == Overflow.ResizeFreely)
			SetDimensions((int)size.x, (int)size.y);
		else if (mOverflow == Overflow.ResizeHeight)
			height = (int)size.y;
	}

	/// <summary>Grows the label to fit its text (exactly, when it resizes freely).</summary>
	public override void MakePixelPerfect()
	{
		Vector2 size = printedSize;
		if (mOverflow == Overflow.ResizeFreely)
			SetDimensions((int)size.x, (int)size.y);
		else
			SetDimensions(Math.Max(width, (int)size.x), Math.Max(height, (int)size.y));
	}
}
