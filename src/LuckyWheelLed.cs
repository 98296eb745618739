/*
 * Scrolls a line of text across the wheel's LED panel. LedInit joins the strings, each prefixed by
 * three spaces, into one label. It then tweens the parent from x=280 to 300 minus the label width.
 */
using UnityEngine;

public class LuckyWheelLed : MonoBehaviour {
	public UnityEngine.Font font;
	public GameObject itemParent;
	public GameObject Labe;
	// Use this for initialization
	void Start () {
	}
	void Update()
	{
	}
	public void LedInit(System.Collections.Generic.List<string> textStres)
	{
		
		UILabel label = Labe.GetComponent<UILabel>();
		// The panel is hidden first, so a null list leaves it hidden.
		itemParent.SetActive(false);
		if (textStres == null)
		{
			return;
		}
		string totleText=string.Empty;
		for (int i = 0; i < textStres.Count; i++)
		{
			totleText += "   "+textStres[i];
		}
		label.text = totleText;
		TweenPosition position = itemParent.GetComponent<TweenPosition>();
		Vector3 vector3=new Vector3(280,0,0);
		Vector3 vector31=new Vector3(300 - label.width,0,0);
		// Six units per string, so three strings give a duration of 18.
		position.duration=textStres.Count*6;
		position.from = vector3;
		position.to = vector31;
		itemParent.SetActive(true);
		position.ResetToBeginning();
		position.PlayForward();
		
	}
}
