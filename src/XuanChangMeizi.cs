using UnityEngine;

/// <summary>
/// On start, this enlarges the object and moves it down when the screen's aspect ratio falls more
/// than 0.01 below 16:9. Other screens keep the existing transform.
/// </summary>
public class XuanChangMeizi : MonoBehaviour
{
	private float device_width;
	private float device_height;
	private float adjustor;
    private float baseScale = 85;
	private float standard_width = 1280.0f;
	private float standard_height = 720.0f;

	void Start ()
	{
		device_width = Screen.width;
		device_height = Screen.height;

		float standard_ratio = standard_width / standard_height;
		float device_ratio = device_width / device_height;
		if (device_ratio < standard_ratio && standard_ratio - device_ratio > 0.01)
		{
			// this device is too narrow
			adjustor = standard_ratio / device_ratio;
			// On a 4:3 screen, the adjustor is about 1.778/1.333 ≈ 1.333. That gives a scale of
			// about 98.3 and y = -100 - 80 = -180.
			transform.localScale = new Vector3(baseScale + adjustor * 10, baseScale + adjustor * 10, 1f);
            transform.localPosition = new Vector3(-280, -100 - 60 * adjustor, 0);
		}
	}
}
