// Stand-in for the NGUI UI library (3.x API): a scroll bar, a slider with a bar size.
using UnityEngine;

public partial class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
