// Stand-in for the NGUI UI library (3.x API): a text widget. It keeps its text and style and
// lays the text out into lines (see NGUIText) so that printedSize and processedText answer.
using System.Collections.Generic;
using UnityEngine;

public partial class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	public enum Crispness
	{
		Never,
		OnDesktop,
		Always,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] bool mUseFloatSpacing = false;
	[SerializeField] float mFloatSpacingX = 0;
	[SerializeField] float mFloatSpacingY = 0;
	[System.NonSerialized] UIFont mFont;
	[SerializeField] Font mTrueTypeFont;

	string mProcessedText = "";
	Vector2 mPrintedSize = Vector2.zero;
	bool mShouldBeProcessed = true;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			MarkAsChanged();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value)
			{
				mFontSize = value;
				MarkAsChanged();
			}
		}
	}

	public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; MarkAsChanged(); } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; MarkAsChanged(); } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; MarkAsChanged(); } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; MarkAsChanged(); } }
	public bool multiLine { get { return mMaxLineCount != 1; } set { mMaxLineCount = value ? 0 : 1; MarkAsChanged(); } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; MarkAsChanged(); } }
	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
	public int spacingX { get { return mSpacingX; } set { mSpacingX = value; MarkAsChanged(); } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; MarkAsChanged(); } }
	public bool useFloatSpacing { get { return mUseFloatSpacing; } set { mUseFloatSpacing = value; MarkAsChanged(); } }
	public float floatSpacingX { get { return mFloatSpacingX; } set { mFloatSpacingX = value; MarkAsChanged(); } }
	public float floatSpacingY { get { return mFloatSpacingY; } set { mFloatSpacingY = value; MarkAsChanged(); } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; MarkAsChanged(); } }
	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; MarkAsChanged(); } }

	float effectiveSpacingX { get { return mUseFloatSpacing ? mFloatSpacingX : mSpacingX; } }
	float effectiveSpacingY { get { return mUseFloatSpacing ? mFloatSpacingY : mSpacingY; } }

	/// <summary>The text as printed: markup kept, cut to what fits when the label clamps.</summary>
	public string processedText
	{
		get
		{
			if (mShouldBeProcessed) ProcessText();
			return mProcessedText;
		}
	}

	/// <summary>The size the printed text takes.</summary>
	public Vector2 printedSize
	{
		get
		{
			if (mShouldBeProcessed) ProcessText();
			return mPrintedSize;
		}
	}

	public override void MarkAsChanged ()
	{
		mShouldBeProcessed = true;
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
	}

	/// <summary>Lays the text out: wraps it to the width, clamps or resizes by the overflow method.</summary>
	public void ProcessText ()
	{
		mShouldBeProcessed = false;
		string plain = mEncoding ? NGUIText.StripSymbols(mText) : mText;
		float lineHeight = mFontSize + effectiveSpacingY;
		List<string> lines = new List<string>();
		float maxWidth = (mOverflow == Overflow.ResizeFreely) ? 0f : mWidth;
		int maxLines = mMaxLineCount;
		if (mOverflow == Overflow.ClampContent && lineHeight > 0f)
		{
			int fit = Mathf.Max(1, Mathf.FloorToInt((mHeight + effectiveSpacingY) / lineHeight));
			maxLines = (maxLines > 0) ? Mathf.Min(maxLines, fit) : fit;
		}
		int count = NGUIText.WrapText(plain, mFontSize, effectiveSpacingX, maxWidth, maxLines, lines);

		float w = 0f;
		for (int i = 0; i < lines.Count; ++i) w = Mathf.Max(w, NGUIText.CalculateWidth(lines[i], mFontSize, effectiveSpacingX));
		float h = lines.Count > 0 ? lines.Count * lineHeight - effectiveSpacingY : 0f;
		mPrintedSize = new Vector2(w, h);

		mProcessedText = (count >= plain.Length) ? mText : plain.Substring(0, count);

		if (mOverflow == Overflow.ResizeFreely)
		{
			mWidth = Mathf.Max(minWidth, Mathf.CeilToInt(w));
			mHeight = Mathf.Max(minHeight, Mathf.CeilToInt(h));
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			mHeight = Mathf.Max(minHeight, Mathf.CeilToInt(h));
		}
	}

	public override void MakePixelPerfect ()
	{
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
		base.MakePixelPerfect();
	}

	/// <summary>Changes the size to fit the text (all of it, on one line per paragraph).</summary>
	public void AssumeNaturalSize ()
	{
		Overflow ov = mOverflow;
		mOverflow = Overflow.ResizeFreely;
		ProcessText();
		mOverflow = ov;
		mShouldBeProcessed = true;
	}
}
