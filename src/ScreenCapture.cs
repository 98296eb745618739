/*
 * Captures a cropped screenshot from a scene camera and passes it to subscribers. CaptureOnce
 * starts a coroutine that waits for the frame's end, renders the first active camera into a
 * screen-sized RenderTexture, copies a sub-rectangle into a new Texture2D, then restores the
 * camera and raises CapturedEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ScreenCapture : MonoBehaviour {
	static ScreenCapture instance;
	public Texture2D tex;
	public event onCaptured CapturedEvent;
	public delegate void onCaptured(Texture2D tex);
	public static ScreenCapture Instance {
		get {
			// An existing scene component is used first, so a new GameObject is created only when
			// none exists.
			if (instance == null) {
				instance = FindObjectOfType (typeof(ScreenCapture)) as ScreenCapture;
			}
			if (instance == null) {
				GameObject obj = new GameObject ("ScreenCapture");
				instance = obj.AddComponent (typeof(ScreenCapture)) as ScreenCapture;
				Logger.Log ("ScreenCapture was Generated Automaticly");
			}
			return instance;
		}
	}

	IEnumerator Capture() {
		yield return new WaitForEndOfFrame ();

		Rect rect = new Rect (0, 0, Screen.width, Screen.height);
		// Get All cameras in scene
		Camera[] cameras = FindObjectsOfType<Camera>();
		Camera mainCamera = null;
		if(cameras.Length == 0){
			yield break;
		}

		// Get active camera in things game object
		for(int i=0; i<cameras.Length; i++) {
			if(cameras[i].gameObject.activeSelf == true) {
				mainCamera = cameras[i];
				break;
			}
		}

		RenderTexture rt = new RenderTexture ((int)rect.width, (int)rect.height, 0);

		mainCamera.targetTexture = rt;
		mainCamera.Render ();

		Vector3 capturePositionLD = mainCamera.ViewportToScreenPoint (new Vector3 (0.089999974f, 0.100000024f, -mainCamera.transform.position.z));
		Vector3 capturePositionRU = mainCamera.ViewportToScreenPoint (new Vector3 (0.94f, 1f, -mainCamera.transform.position.z));
		// On a 1000-pixel-wide screen, x runs from about 90 to 940, so captureWidth is 850 after
		// truncation.
		int captureWidth = (int)(capturePositionRU.x - capturePositionLD.x);
		int captureHeight = (int)(capturePositionRU.y - capturePositionLD.y);

		// ReadPixels copies from the active RenderTexture, so rt must be made active before the
		// read.
		RenderTexture.active = rt;
		Texture2D screenShot = new Texture2D (captureWidth, captureHeight, TextureFormat.RGB24, false);

		screenShot.ReadPixels (new Rect(capturePositionLD.x, capturePositionLD.y, captureWidth, captureHeight), 0, 0);
		screenShot.Apply ();

		// Clearing targetTexture lets the camera draw to the screen again before rt is destroyed.
		mainCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy (rt);
		if (CapturedEvent != null) {
			Logger.Log ("Captured Complete!");
			CapturedEvent (screenShot);
		}
	}

	public void CaptureOnce() {
		StartCoroutine (Capture ());
	}



}
