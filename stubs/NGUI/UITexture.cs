// Stand-in for the NGUI UI library (3.x API): a widget showing a texture. It keeps the texture
// and takes its size on MakePixelPerfect.
using UnityEngine;

public partial class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set
		{
			if (mTexture != value)
			{
				mTexture = value;
				MarkAsChanged();
			}
		}
	}

	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null && tex.width > 0 && tex.height > 0) SetDimensions(tex.width, tex.height);
	}
}
