using LitJson;
using System;
using System.Collections.Generic;

namespace ValviDor.Friend
{
	/// <summary>
	/// Displaying prompts in different occasions
	/// </summary>
	public class Prompt
	{
		/// <summary>
		/// Holds the friend manager whose DeletedFriendNicknames is read and trimmed by
		/// ShowRemoveSuccess.
		/// </summary>
		private FriendManager Manager;


		/// <summary>
		/// Initializes a new instance of the <see cref="ValviDor.Friend.Prompt"/> class.
		/// </summary>
		public Prompt(FriendManager manager)
		{
			Manager = manager;
		}




		// --------------------------------------------------------------------------------
		// Code
		// --------------------------------------------------------------------------------
		/// <summary>
		/// Shows a known message id as a top prompt; returns false for unknown ids.
		/// Cases: (Warnings to display)
		///  1. Reach daily request limit
		///  2. Already sent request to a user
		///  3. The other side does not accept requests
		///  4. One side reaches limit of number of friends and hence cannot accept request
		/// </summary>
		public bool ShowGenericMessage(int msgId)
		{
            string text;
			switch (msgId)
			{
				case 42: text = "您已经给对方发送过好友请求。"; break;

				case 46: text = "申请加好友失败，对方只想专心游戏，暂时不要打扰哈！"; break;
	
				case 47: text = "你今天加游戏好友已达上限20个啦，明天再继续吧！"; break;

				case 29: text = "你的游戏好友达到上限200个，请先取消一些再来加好友吧！"; break;

				case 30: text = "对方的游戏好友已经达到上限200个。"; break;

				default: return false;
			}

			TopPrompt(text);

			return true;
		}


        
		/// <summary>
		/// This shows at the centre for 2 seconds, unlike the other prompts, which use the top
		/// prompt.
		/// </summary>
		public void ShowFriendActionErrorCode(Int32 actionCode, Int32 err)
		{
			global::Prompt.Show(string.Format("好友操作失败。({0}, {1})", actionCode, err), global::Prompt.PromptPosition.CENTER, false, 2f);
		}


		public void ShowRequestSuccess()
		{
			TopPrompt("好友请求发送成功！");
		}


		/// <summary>
		/// Shows accept success.
		/// </summary>
		/// <param name="req">Request.</param>
		public void ShowAcceptSuccess(Request req)
		{
			TopPrompt(string.Format("您和{0}已经是游戏好友啦！", req.Nickname));
		}


		/// <summary>
		/// Shows decline success.
		/// </summary>
		public void ShowDeclineSuccess()
		{

		}


		/// <summary>
		/// Shows removing friend success.
		/// </summary>
		/// <param name="uin">Deleted friend's uin.</param>
		/// <remarks>
		/// If the friend's nickname presents in `DeletedFriendNicknames` (client maintained dictionary),
		/// the prompt shows the nickname of that friend in the text and the entry is removed.
		/// </remarks>
		public void ShowRemoveSuccess(uint uin)
		{
			string text;

			string nickname;
			// The nickname entry is consumed, so a second removal prompt for the same uin shows
			// the generic text.
			if (Manager.DeletedFriendNicknames.TryGetValue(uin, out nickname))
			{
				Manager.DeletedFriendNicknames.Remove(uin);
				text = string.Format("解除好友成功，您与{0}不再是游戏好友。", nickname);
			}
			else 
			{
				text = "解除好友成功。";
			}

			TopPrompt(text);
		}


		/// <summary>
		/// Prompts network failure.
		/// </summary>
		public void ShowNetworkFailure()
		{
			Alert.ShowNetworkFailedAlert(() => {});
		}

	
		public void TopPrompt(string text)
		{
			ValviDor.Prompt.Top.Show(text);
		}

	}	// class


}	// namespace
