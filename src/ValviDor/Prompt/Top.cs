/*
 * Shows one tip at a time: Show destroys every existing UTips object immediately, spawns the UTips
 * prefab under the UI root, sets its text, sizes its background to fit that text and restarts the
 * background's alpha tween.
 */
namespace ValviDor.Prompt
{
	using System.Text;
	using UnityEngine;

	/// <summary>
	/// 跑马灯效果工具.
	/// </summary>
	public static class Top
	{
		/// <summary>
		/// 显示提示.
		/// </summary>
		/// <param name="text">提示.</param>
		public static void Show(string text)
		{
			DestroyExistingInstances();
			var obj = Instantiate();
			if (obj != null)
			{
				SetText(obj, text);
				SetTweenAlpha(obj);
			}
		}

		private static void DestroyExistingInstances()
		{
			var instances = Object.FindObjectsOfType<UTips>();
			foreach (var instance in instances)
			{
				Object.DestroyImmediate(instance.gameObject);
			}
		}

		private static GameObject Instantiate()
		{
            var uiroot = UIManager.GetInstance().uiroot;
            var prefab = GameManager.GetResManager().LoadResource("Prefabs/Game/UTips") as GameObject;
            var instance = NGUITools.AddChild(uiroot.transform.gameObject, prefab);

			return instance;
		}

		private static void SetText(GameObject obj, string text)
		{
			var sprite = obj.transform.Find("Parent/Transparent_BG").GetComponent<UISprite>();
			var label = obj.transform.Find("Parent/Transparent_BG/Tips").GetComponent<UILabel>();
			label.text = text;
			// Width grows with the text's byte count under Encoding.Default, e.g. font size 20 and
			// 3 bytes give 20 * 3 / 2 + 100 = 130 in integer maths.
			sprite.width = label.fontSize * Encoding.Default.GetByteCount(text) / 2 + 100;
		}

		private static void SetTweenAlpha(GameObject obj)
		{
			var sprite = obj.transform.Find("Parent/Transparent_BG").GetComponent<UISprite>();
			var tween = sprite.GetComponent<TweenAlpha>();
			// The prefab's own tween is reset to its start and begins after 5.125 seconds.
			tween.delay = 5.125f;
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
