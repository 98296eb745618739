/*
 * Controls one chat bubble's lifetime by its type, which Chat sets right after instantiating the
 * bubble and before Start runs. Text, phrase and expression bubbles fade out after 1.5 s and are
 * destroyed at 1.75 s. Voice bubbles animate dots and stay until Event_DestoryChatBubble.
 */
using UnityEngine;
using System.Collections;

public class ChatBubble : MonoBehaviour
{
	[HideInInspector]
	public ChatType type;
	private bool IsAuto;
	private UISprite _tipDotLabel;
	private int _dots;
	private float _spaceTime = 0.2f;

	void Start()
	{
		IsAuto = type != ChatType.NEW_VOICE;
		_dots = 0;
		if (IsAuto)
		{
			StartCoroutine(FadeOutAfterTimeout(1.5f));
		}
		else
		{
			_tipDotLabel = transform.Find("Bubble/Message/dots").GetComponent<UISprite>();
			EventCenter.AddEventHandler(EventID.Event_DestoryChatBubble, OnDestoryChatBubble);
		}
		_spaceTime = 0.2f;
		Logger.Log("ChatBubble type = {0}", type.ToString());
	}

	void Update()
	{
		if (type != ChatType.NEW_VOICE || _tipDotLabel == null)
		{
			return;
		}
		_spaceTime -= Time.deltaTime;
		if (_spaceTime < 0)
		{
			// Cycles the dot sprite through 0 to 3 every 0.2 s.
			_tipDotLabel.spriteName = _dots.ToString();
			_dots++;
			_dots %= 4;
			_spaceTime = 0.2f;
		}
	}

	IEnumerator FadeOutAfterTimeout(float delay)
	{
		var tween = gameObject.AddComponent<TweenAlpha>();
		tween.from = 1f;
		tween.to = 0f;
		tween.delay = delay;
		tween.duration = 0.25f;
		tween.Play(true);

		Destroy(gameObject, delay + 0.25f);
		yield break;
	}

	private void OnDestoryChatBubble(object[] arg1)
	{
		Logger.Log("ChatBubble  OnDestoryChatBubble GetHashCode ==== {0}",gameObject.GetHashCode());
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		if (type == ChatType.NEW_VOICE)
		{
			// Only voice bubbles registered this handler in Start.
			EventCenter.RemoveEventHandler(EventID.Event_DestoryChatBubble, OnDestoryChatBubble);
		}
	}

}
