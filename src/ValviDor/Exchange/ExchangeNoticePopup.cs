/*
 * Shows an exchange notice whose text comes from the store config's exchange notice, with blank
 * lines stripped. When the config gives nothing usable, the text already set on the prefab label
 * is used instead. The label stays hidden until LabelAutoSpacing has re-spaced the lines. A nested
 * static helper keeps a JSON array of uin values in PlayerPrefs, so a caller can ask Is before
 * showing the notice and call Touch afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using MiniJSON;
using UnityEngine;

namespace ValviDor.Exchange
{
	public class ExchangeNoticePopup : MonoBehaviour
	{
		public static class ShowOnFirstLaunch
		{
			private const string PLAYERPREFS_KEY = "mExchange_OnceLaunched";

			/// <summary>
			/// Returns false only when the uin is already in the stored array. An empty key reads
			/// as an empty array. Any failure while parsing or casting returns true.
			/// </summary>
			public static bool Is(uint uin)
			{
				try
				{
					string dataStr = PlayerPrefsHelper.GetString(PLAYERPREFS_KEY, string.Empty);
					if (dataStr == string.Empty)
						dataStr = "[]";

					var list = Json.Deserialize(dataStr) as List<object>;
					for (int i = 0; i < list.Count; i++)
					{
						if ((long)list[i] == uin)
							return false;
					}

					return true;
				}
				catch (System.Exception)
				{
					return true;
				}
			}

			/// <summary>
			/// Appends the uin without checking for duplicates and writes the whole array back.
			/// Unlike Is, it catches nothing.
			/// </summary>
			public static void Touch(uint uin)
			{
				string dataStr = PlayerPrefsHelper.GetString(PLAYERPREFS_KEY, string.Empty);
				if (dataStr == string.Empty)
					dataStr = "[]";

				var list = Json.Deserialize(dataStr) as List<object>;
				list.Add((long)uin);

				dataStr = Json.Serialize(list);
				PlayerPrefsHelper.SetString(PLAYERPREFS_KEY, dataStr);
			}
		}

		[HeaderAttribute("公告内容的标签")]
		public UILabel ContentLabel;

		private void Awake()
		{
			// Fetch notice text from config.
			string customContent = null;

			try
			{
				var noticeConfig = GameManager.GetConfigManager().GetConfig<StoreConfig>().Exchange.Notice;
				if (noticeConfig != null
					&& noticeConfig.NoticeText != null
					&& noticeConfig.NoticeText.Text != null)
				{
					customContent = DeleteEmptyLines(noticeConfig.NoticeText.Text);

					if (customContent == string.Empty)
						customContent = null;
				}
			}
			catch (System.Exception)
			{
				// No operation. Just don't assign content from config.
			}


			// Set notice content.
			// Use default content (in Prefabs) when the config has none.
			if (customContent == null)
			{
				customContent = ContentLabel.text;
			}

			// Hide label.
			ContentLabel.alpha = 0f;

			// Replace content.
			ContentLabel.text = customContent;

			// And re-align the spacing between lines.
			var labelAutoSpacing = ContentLabel.GetComponent<LabelAutoSpacing>();
			if (labelAutoSpacing != null)
			{
				// The label is made visible again only in this callback. The check skips that step
				// if the popup was destroyed before spacing finished.
				labelAutoSpacing.AdjustSpacing(() =>
				{
					// Make sure we haven't been destroyed by coroutine-guard.
					if (!System.Object.Equals(this, null) && gameObject != null)
						ContentLabel.alpha = 1f;
				});
			}
		}

		public void Close()
		{
			Destroy(gameObject);
		}

		/// <summary>
		/// Trims each line and keeps only non-blank ones, each followed by a newline, so " a ", "",
		/// " b " becomes "a" and "b" on two lines. All-blank input yields an empty string, which
		/// Awake turns into null.
		/// </summary>
		private string DeleteEmptyLines(string text)
		{
			var sb = new StringBuilder();
			var reader = new System.IO.StringReader(text);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if (line != string.Empty)
				{
					sb.AppendLine(line);
				}
			}

			return sb.ToString();
		}
	}
}
