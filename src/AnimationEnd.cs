/// <summary>
/// Logs the integer AniType and raises Event_AnimationEnd with it cast to AnimationType when
/// OnAniFinished is invoked.
/// </summary>
public class AnimationEnd : UnityEngine.MonoBehaviour
{
	public int AniType;

	public void OnAniFinished()
	{
		Logger.Log("OnAniFinished  AniType = {0}", AniType);
		EventCenter.RaiseEvent(EventID.Event_AnimationEnd, new object[] { (AnimationType)AniType });
	}

	public enum AnimationType
	{
		AT_FriendTongW = 1,
	}
}
