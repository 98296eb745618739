// Stand-in for the NGUI UI library (3.x API): plays the sprites of an atlas whose names start
// with namePrefix. There is no art here, so an animation has no frames: the sprite keeps its
// name, and a one-way play ends after one frame's time on the engine's clock.
using UnityEngine;

public partial class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;

	protected float mDelta = 0f;
	protected bool mActive = true;

	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; ResetToBeginning(); } } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Update ()
	{
		if (mActive && !mLoop && mFPS > 0)
		{
			mDelta += Time.deltaTime;
			if (mDelta >= 1f / mFPS) mActive = false;
		}
	}

	public void ResetToBeginning ()
	{
		mActive = true;
		mDelta = 0f;
	}
}
