/*
 * Fills the return-bonus panel labels from the Lifetime object found in the scene, using each
 * label's own text as the format string. Awake finds Lifetime, and Start formats the labels only
 * when one was found. RefreshStatus asks the Lifetime's adapter to read task status, and on
 * success Callbacks writes four statuses back into Lifetime.Data.
 */
using UnityEngine;

namespace ReturnBonus
{
	/// <summary>
	/// 此 MonoBehaviour 脚本用于控制 预制体 Return Bonus Daily Panel。
	/// 挂载到预制体根物体上，并将 Unity Editor 中的相关 Inspector 字段绑定到场景中的 UI 元素上。
	/// </summary>
	public class Panel : MonoBehaviour
	{
		private const string LOGPREFIX = "Return Bonus, UI: ";

		private Lifetime Lifetime;	// 与当前活动相关的数据和方法

		[System.Serializable]
		public class UIElements
		{
			[Header("顶部提示（同时用于显示 {0}用户昵称 和 {1}离开的天数")]
			public UILabel TopPrompt;

			[Header("登录奖励的数量")]
			public UILabel LoginBonus;

			[Header("每日任务的对局次数")]
			public UILabel RequiredGamesPerDay;

			[Header("第1天对局奖励的数量")]
			public UILabel FirstDayBonus;

			[Header("第2天对局奖励的数量")]
			public UILabel SecondDayBonus;

			[Header("第3天对局奖励的数量")]
			public UILabel ThirdDayBonus;
		}

		[Header("指定脚本所对应的 UI 元素")]
		public UIElements Elements;

		private void Awake()
		{
			Lifetime = FindObjectOfType<Lifetime>();
		}

		private void Start()
		{
			if (Lifetime != null)
			{
				PutContentToLabels();
			}
		}

		public void RefreshStatus()
		{
			// The Lifetime passed here comes back as the context in Callbacks.StatusSuccess, which
			// returns early if the cast gives null.
			this.Lifetime.Adapter.ReadStatus(Callbacks.StatusSuccess, Callbacks.StatusFailed, this.Lifetime, 30f);
		}

		private void PutContentToLabels()
		{
			UpdateTopPrompt();
			// Index 0 is the login bonus and indexes 1 to 3 are the day bonuses, so
			// TaskBonusAmount needs at least four entries.
			UpdateLabelWithInteger(Elements.LoginBonus, Lifetime.Data.TaskBonusAmount[0]);
			UpdateLabelWithInteger(Elements.RequiredGamesPerDay, Lifetime.Data.TaskRequiredGamesPerDay);
			UpdateLabelWithInteger(Elements.FirstDayBonus, Lifetime.Data.TaskBonusAmount[1]);
			UpdateLabelWithInteger(Elements.SecondDayBonus, Lifetime.Data.TaskBonusAmount[2]);
			UpdateLabelWithInteger(Elements.ThirdDayBonus, Lifetime.Data.TaskBonusAmount[3]);
		}

		private void UpdateTopPrompt()
		{
			try
			{
				var nick = LocalStorage.NickString;
				// Nicknames longer than 8 characters are cut, so "ABCDEFGHIJ" shows as "ABCDEFGH".
				// Any failure, such as a null nickname, is logged and leaves the label unchanged.
				if (nick.Length > 8) { nick = nick.Substring(0, 8); }
				// The label's text is both the format and the target, so a second call would
				// format text that is already formatted.
				Elements.TopPrompt.text = string.Format(Elements.TopPrompt.text, nick, Lifetime.Data.LeaveDays);
			}
			catch (System.Exception e)
			{
				Logger.Log(LOGPREFIX + "UpdateTopPrompt: " + e.Message);
			}
		}

		private void UpdateLabelWithInteger(UILabel label, int value)
		{
			label.text = FormatSingleInteger(label.text, value);
		}

		private string FormatSingleInteger(string format, int value)
		{
			string formatted = null;
			try
			{
				// For example, "{0} beans" with 50 gives "50 beans". Text without placeholders
				// comes back unchanged, and a malformed format is logged and kept as it was.
				formatted = string.Format(format, value);
			}
			catch (System.FormatException)
			{
				Logger.Log(LOGPREFIX + "Format Error has just occurred.");
				formatted = format;
			}
			return formatted;
		}

		public void Test1()
		{
			UIManager.GetInstance().ShowMessageBox("对不起，礼包领取失败。", () => {}, false, false);
		}

		/// <summary><para>关闭界面。</para></summary>
		public void Close()
		{
			Destroy(gameObject);
		}

		/// <summary>
		/// 展示 获得 动画
		/// </summary>
		public void Animation_Receive(int amount)
		{

			ValviDor.Effect.Receive receive = (ValviDor.Effect.Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive);
			// The icon is set only when ShowWindow returned a window.
			if (receive) receive.SetIcon(null, ValviDor.Effect.Receive.IconType.Bean, amount);
		}

		private System.Collections.IEnumerator Animation_Receive_Destroy(GameObject go)
		{
			float seconds = 1.5f;
			yield return new WaitForSeconds(seconds);
			Destroy(go);
			go = null;
			Resources.UnloadUnusedAssets();
		}

		/// <summary><para>供 CS Unity 组件调用的回调。</para></summary>
		public static class Callbacks
		{
			public static void StatusSuccess(object context, object data)
			{
				Logger.Log(LOGPREFIX + "Read status SUCCESS.");
				var lifetime = context as Lifetime;
				if (lifetime == null) { return; }
				var status = (Response.Status)data;
				// Exactly four entries are copied, so both status.status and TaskStatus must hold
				// at least four.
				for (int i = 0; i < 4; ++i)
				{
					lifetime.Data.TaskStatus[i] = status.status[i];
				}
			}

			public static void StatusFailed(object context, object data)
			{
				Logger.Log(LOGPREFIX + "Read status FAILED. (silent fail)");
			}
		}
	}
}
