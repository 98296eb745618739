/*
 * On press and release, sets the sprite to BtnStart and the normal sprite to BtnGo.
 */
using UnityEngine;

public class LuckyWheelPress : MonoBehaviour {

	void OnPress(bool isPress)
	{
		gameObject.GetComponent<UISprite>().spriteName = isPress ? "BtnStart" : "BtnStart";
	    GetComponent<UIButton>().normalSprite = isPress ? "BtnGo" : "BtnGo";
	}
}
