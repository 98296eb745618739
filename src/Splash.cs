using UnityEngine;

public class Splash : MonoBehaviour {
	void Awake()
	{
        #if !NO_VIDEO
		Handheld.PlayFullScreenMovie("Splash/logo.mp4", Color.black, 
		                             FullScreenMovieControlMode.Hidden,
		                             FullScreenMovieScalingMode.AspectFill);
#endif
		ToolScene.LoadSceneAnsy(SceneNames.Login);
	}
}
