/*
 * Displays one exchange record row showing the prize name, the recipient and the date.
 * ExchangeRecordPopup creates one row for each record in a page and removes the separator line
 * from the first row.
 */
using UnityEngine;

namespace ValviDor.Exchange
{
	public class ExchangeRecordPopupEntry : MonoBehaviour
	{
		[HeaderAttribute("奖品名称标签")]
		public UILabel GetItemNameLabel;

		[HeaderAttribute("兑奖者标签")]
		public UILabel RecipientNameLabel;

		[HeaderAttribute("领奖日期标签")]
		public UILabel DateLabel;

		[HeaderAttribute("分隔线")]
		public UISprite Line;

		public void SetData(Adapter.T2UExchangeRecord entry)
		{
			this.GetItemNameLabel.text = TSDKWrapper.GetString(entry.szItemDesc, 0);
			this.RecipientNameLabel.text = TSDKWrapper.GetString(entry.szName, 0);
			// The record's timestamp is shown as a date only, formatted year/month/day.
			var time = Helper.TimestampToDateTime((int)entry.dwTime);
			this.DateLabel.text = time.ToString("yyyy/MM/dd");
		}

		public void DestroyLine()
		{
			if(this.Line != null && this.Line.gameObject != null) {
				Destroy(this.Line.gameObject);
			}
		}
	}
}
