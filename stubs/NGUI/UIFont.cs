// Stand-in for the NGUI UI library (3.x API): a bitmap font. There are no glyphs here; labels
// measure text by its font size (see NGUIText).
using UnityEngine;

public partial class UIFont : MonoBehaviour
{
	[SerializeField] int mDefaultSize = 16;

	public int defaultSize
	{
		get { return mDefaultSize; }
		set { mDefaultSize = value; }
	}
}
