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

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] bool mUseFloatSpacing = false;
	[SerializeField] float mFloatSpacingX = 0;
	[SerializeField] float mFloatSpacingY = 0;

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

	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; MarkAsChanged(); } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; MarkAsChanged(); } }
	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; MarkAsChanged(); } }
	public bool useFloatSpacing { get { return mUseFloatSpacing; } set { mUseFloatSpacing = value; MarkAsChanged(); } }
	public float floatSpacingY { get { return mFloatSpacingY; } set { mFloatSpacingY = value; MarkAsChanged(); } }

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
		// ShrinkContent only wraps the text here. NGUI also scales the font down until the text
		// fits the widget.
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
}
