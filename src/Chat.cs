/*
 * Runs the in-game chat panel and the chat bubbles shown beside each seat. Outgoing text, quick
 * phrases and expressions go either to the server through the TSDK manager or straight to local
 * display as seat 1, depending on room type and table state. Server messages come back through
 * OnChatMessage, and both paths meet in HandleChatMessage, which draws a bubble and may play a
 * phrase sound. Recorded voice messages pass through two parallel queues whose head is the item
 * playing or about to play. Playback-complete, stop, continue and microphone events advance those
 * queues.
 */
using UnityEngine;
using System.Collections;
using ValviDor.Model;
using RenviNor;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

public class Chat : MonoBehaviour
{
	public GameObject chatPrefab;
	public GameObject chatFriendPrefab;
	public GameObject commonLanguagePrefab;
	public GameObject expressionPrefab;
	private GameObject m_sendButton;
	private GameObject m_inputContent;
	private UIInput m_inputLable;
	private Transform chatSection;
	/// <summary>
	/// MinValue makes the very first message and the first voice pass the interval checks.
	/// </summary>
	private DateTime lastChatMessage = DateTime.MinValue;
	private DateTime lastVoice = DateTime.MinValue;
	/// <summary>
	/// Minimum gap between quick phrase or expression sends in SendChatMessage. A send 3 s after
	/// the last one is dropped; one at exactly 5 s passes because the check is strictly less-than.
	/// </summary>
	private readonly TimeSpan MESSAGE_INVERVAL = new TimeSpan(0, 0, 5);
	/// <summary>
	/// Minimum gap between phrase sounds in PlayVoice, checked the same way.
	/// </summary>
	private readonly TimeSpan VOICE_INVERVAL = new TimeSpan(0, 0, 2);
	/// <summary>
	/// Set while voice playback is paused by Event_StopPlayFile; while true,
	/// OnPlayRecordFilComplete does not advance the queue.
	/// </summary>
	private bool _bStopPlayFile;
	/// <summary>
	/// True between Event_OpenMic and Event_CloseMic; incoming voice is queued rather than played
	/// during that span.
	/// </summary>
	private bool _bIsOpenMic;
	/// <summary>
	/// Kept in lockstep with SeatIdList: every Enqueue and Dequeue touches both, so the same
	/// position holds a voice file id and the seat it came from.
	/// </summary>
	private readonly Queue<string> VoiceList = new Queue<string>();
	private readonly Queue<int> SeatIdList = new Queue<int>();

	/// <summary>
	/// Bubble anchor targets indexed by local seat 0 to 3, in the order found in Awake.
	/// InitAnchorPoint indexes it directly, so any other seat value throws.
	/// </summary>
	private Transform[] personalInfoRoots;
	
	private PlaySceneData psd;
	
	public void Awake()
	{
		psd = GetComponent<PlaySceneData>();

		var chatButton = transform.Find("Chat Button");
		if (chatButton && psd)
		{
			// Chat is disabled in test rooms; the setting is applied only when both the button and
			// PlaySceneData exist.
			chatButton.GetComponent<UIButton>().isEnabled = !psd.isTstRoom;
		}

		personalInfoRoots = new [] { transform.Find("youbian"), transform.Find("xiabian"), transform.Find("zuobian"), transform.Find("shangbian")};
		// Each registration here is removed in OnDestroy, so no callback reaches this component
		// after it is destroyed.
		GameManager.GetTsdkManager().RegisterMessageHandler<T2UOnChat>(RenviNor.TSDKToUnity.OnNotifyChat, false, OnChatMessage);
		EventCenter.AddEventHandler(EventID.Event_PlayVoiceComplete, OnPlayRecordFilComplete);
		EventCenter.AddEventHandler(EventID.Event_StopPlayFile, OnStopPlayFile);
		EventCenter.AddEventHandler(EventID.Event_ContinuePlayFile, OnContinuePlayFile);
		EventCenter.AddEventHandler(EventID.Event_OpenMic, OnOpenMic);
		EventCenter.AddEventHandler(EventID.Event_CloseMic, OnCloseMic);
	}

	public void OnDestroy()
	{
		EventCenter.RemoveEventHandler(EventID.Event_PlayVoiceComplete, OnPlayRecordFilComplete);
		EventCenter.RemoveEventHandler(EventID.Event_StopPlayFile, OnStopPlayFile);
		EventCenter.RemoveEventHandler(EventID.Event_ContinuePlayFile, OnContinuePlayFile);
		EventCenter.RemoveEventHandler(EventID.Event_OpenMic, OnOpenMic);
		EventCenter.RemoveEventHandler(EventID.Event_CloseMic, OnCloseMic);
		// The manager may already be gone during teardown, hence the null check before
		// unregistering.
		if (GameManager.GetTsdkManager() != null)
		{
			GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyChat);
		}
		VoiceList.Clear();
		SeatIdList.Clear();
	}

	private void ButtonClick(GameObject button)
	{
		// Only the send button is wired to this handler, in SwitchChatSection.
		if(button == m_sendButton)
		{
			this.AsyncSendChat(m_inputLable.value);
			return;
		}
	}

	/// <summary>
	/// Sends the chat.
	/// </summary>
	private void SendChat()
	{
		this.AsyncSendChat(m_inputLable.value);
		Close();
	}

	/// <summary>
	/// Validates free text, builds the outgoing packet and a matching local copy, then routes it by
	/// room state. Limits are measured in UTF-8 bytes including the appended terminator, so "hi"
	/// counts as 3 bytes and the cap is 91.
	/// </summary>
	private void AsyncSendChat(string content)
	{
		// The trailing '\0' is counted in the byte checks below and copied into the packet, so an
		// empty field still measures 1 byte and is rejected.
		content += '\0';

		var array = Encoding.UTF8.GetBytes(content.ToCharArray());
		if(array.Length > 91)
		{
			Prompt.Show("已超最大可输入字数!", Prompt.PromptPosition.CENTER, false, 2F);
			return;
		}
		if(array.Length <= 1)
		{
			Prompt.Show("输入内容不能为空 !", Prompt.PromptPosition.CENTER, false, 2F);
			return;
		}
		var playerData = PlayerDataMgr.Instance.PlayerMe;
		var messageChat = new U2TMsgChat();
		messageChat.cmdId = (int)RenviNor.UnityToTSDK.ReqChat;
		messageChat.playerId = playerData.playerId;
		messageChat.tableId = playerData.tableId;
		messageChat.type = 1;
		messageChat.talkId = 0;
		// Length covers an 11-byte area before the text plus the text itself; for "hi" that is 3 +
		// 11 = 14. TryReadTalkText subtracts the same 11 to recover it.
		messageChat.talktextLen = ((short)(array.Length + 11));
		// Fixed 256-byte buffer with the text at offset 11; the 91-byte cap keeps the end at byte
		// 102 at most.
		messageChat.TalkText = new byte[256];
		var arg = Encoding.UTF8.GetBytes(content.ToCharArray());
		Buffer.BlockCopy(arg, 0, messageChat.TalkText, 11, arg.Length);

		// Local copy for the non-server path, laid out exactly like the outgoing text so
		// TryReadTalkText reads it the same way.
		var t2UOnChat = new T2UOnChat();
		t2UOnChat.talktextLen = messageChat.talktextLen;
		t2UOnChat.TalkText = new byte[256];
		Buffer.BlockCopy(arg, 0, t2UOnChat.TalkText, 11, arg.Length);
		t2UOnChat.tableId = messageChat.tableId;
		t2UOnChat.playerId = messageChat.playerId;

		// Friend room: the message goes to the server unless isUserExit[1] is set, in which case
		// it is shown locally as seat 1.
		if (psd.isFriendRoom)
		{
			if (!psd.isUserExit[1])
			{
				GameManager.GetTsdkManager().OnRenviNor(messageChat);
			}
			else
			{
				this.HandleChatMessage(1, true, ChatType.TEXT, 0, t2UOnChat);
			}
		}
		else // 快速开始
		{
			// Quick-start room: before taking a seat there is no table to send to, so the message
			// is only shown locally.
			if (!psd.OnTable)
			{
				this.HandleChatMessage(1, true, ChatType.TEXT, 0, t2UOnChat);
			}
			else
			{   // 上桌后
				GameManager.GetTsdkManager().OnRenviNor(messageChat);
			}
		}
		// Input is cleared and the panel closed only after routing; the early returns above keep
		// the typed text and leave the panel open.
		m_inputLable.value = string.Empty;

		Close();
	}
	
	/// <summary>
	/// Replaces each listed character with its decimal entity, e.g. '&lt;' becomes "&amp;#60;".
	/// '&amp;' is handled first, so ampersands inserted by later replacements are not escaped
	/// again.
	/// </summary>
	private string htmlspecialchars(string str)
	{
		char[] tt = { '&', '"', '\'', '<', '>' };
		for (int i = 0; i < tt.Length; i++)
		{
			str = str.Replace(tt[i].ToString(), "&#" + Convert.ToInt32(tt[i]).ToString() + ";");
		}

		return str;
	}
	
	/// <summary>
	/// Replaces each listed character with '%' and two lowercase hex digits, e.g. '/' becomes
	/// "%2f". '%' itself is not in the list.
	/// </summary>
	private string urlencode(string str)
	{
		char[] tt = { '$', '&', '+', ',', '/', ':', ';', '=', '?', '@', };
		for (int i = 0; i < tt.Length; i++)
		{
			str = str.Replace(tt[i].ToString(), "%" + Convert.ToByte(tt[i]).ToString("x2"));
		}
		return str;
	}


	/// <summary>
	/// Toggles the chat panel. When it is absent, the panel is built from the friend or normal
	/// prefab; when it is present, it is closed.
	/// </summary>
	public void SwitchChatSection()
	{
		if (chatSection == null)
		{
			chatSection = psd.isFriendRoom ? NGUITools.AddChild(this.gameObject, chatFriendPrefab).transform : NGUITools.AddChild(this.gameObject, chatPrefab).transform;
			chatSection.Find("Mask").GetComponent<UIButton>().onClick.Add(new EventDelegate(Close));

			m_sendButton = chatSection.Find("Background/SendChat").gameObject;
			if (m_sendButton)
			{
				UIEventListener.Get(m_sendButton).onClick = ButtonClick;
			}

			m_inputContent = chatSection.Find("Background/ChatInputBox").gameObject;
			if (m_inputContent)
			{
				m_inputLable = m_inputContent.GetComponent<UIInput>();
			}

			// 隐藏发送按钮
			if (!psd.isFriendRoom)
			{
				// Outside friend rooms free text is unavailable, leaving only quick phrases and
				// expressions.
				m_sendButton.SetActive(false);
				m_inputContent.SetActive(false);
			}

			// Preload:: 预先加载Content
			var wordContent = chatSection.Find("Background/Word Content/Wordgrid");
			// Creates one button per configured phrase. The index is copied to k so each click
			// delegate captures its own value rather than the shared loop variable.
			for (int i = 0; i != ChatConfig.CommonLanguages.Length; ++i)
			{
				var k = i;
				var content = NGUITools.AddChild(wordContent.gameObject, commonLanguagePrefab).transform;
				content.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => SendChatMessage(ChatType.COMMONLANGUAGE, k)));
				content.Find("Word").GetComponent<UILabel>().text = ChatConfig.CommonLanguages[i];
				// The last row hides its separator line.
				if (i == ChatConfig.CommonLanguages.Length - 1)
				{
					content.Find("Line").gameObject.SetActive(false);
				}
			}

			var expressionContent = chatSection.Find("Background/Expression Content");
			Transform expression = null;
			// Lays out 105 expressions, five per row prefab. j picks the slot inside the current
			// row, and a new row starts whenever j is 0. For i = 7 that is the second row, slot
			// "Expression 2". ShowBubble rejects talkIds from 105 up to match this count.
			for (var i = 0; i < 105; ++i)
			{
				var k = i;
				var j = k % 5;
				if (j == 0)
				{
					expression = NGUITools.AddChild(expressionContent.gameObject, expressionPrefab).transform;
				}
				var exp = expression.Find("Expression " + j);
				exp.gameObject.SetActive(true);
				exp.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => SendChatMessage(ChatType.EXPRESSION, k)));
				exp.Find("Expression").GetComponent<UISprite>().spriteName = "chat_face_" + i;
			}

			// Switching tabs activates the content panel for the chosen tab.
			var wordTabTog = chatSection.FindChild("Background/Word Tab").GetComponent<UIToggle>();
			EventDelegate.Add(wordTabTog.onChange, () =>
			{
				if (wordTabTog.value)
				{
					wordContent.gameObject.SetActive(true);
				}
				else
				{
					expressionContent.gameObject.SetActive(true);
				}
			});
		}
		else
		{
			Close();
		}
	}

	public void Close()
	{
		// Does nothing when the panel is not open. Clearing the field lets SwitchChatSection build
		// it again next time.
		if (chatSection != null)
		{
			Destroy(chatSection.gameObject);
			chatSection = null;
		}
	}

	/// <summary>
	/// Sends the chat message.表情
	/// </summary>
	public void SendChatMessage(ChatType type, int talkId)
	{
		// The panel closes on every click, even when the interval check below drops the message.
		Close();

		DateTime now = DateTime.Now;
		// Phrases and expressions share this 5-second throttle; the timestamp moves only when a
		// message passes.
		if((now - lastChatMessage) < MESSAGE_INVERVAL)
		{
			return;
		}
		lastChatMessage = now;
		
		// Empty message for the local path. Phrase and expression bubbles use talkId and never
		// read its text.
		T2UOnChat message = new T2UOnChat();
		
		var playerData = PlayerDataMgr.Instance.PlayerMe;
		var messageChat = new U2TMsgChat();
		messageChat.cmdId = (int)RenviNor.UnityToTSDK.ReqChat;
		messageChat.playerId = playerData.playerId;
		messageChat.tableId = playerData.tableId;
		messageChat.type = (short)type;
		messageChat.talkId = (short)talkId;
		// No text payload: type and talkId alone identify the phrase or expression.
		messageChat.talktextLen = 0;
		
			
		if (psd.isFriendRoom)
		{
			if (!psd.isUserExit[1])
			{
				GameManager.GetTsdkManager().OnRenviNor(messageChat);
			}
			else
			{
				HandleChatMessage(1, true, type, talkId, message);
			}
		}
		else   // 快速开始
		{
			if (!psd.OnTable) // 未上桌
			{
				this.HandleChatMessage(1, true, type, talkId, message);
			}
			else // 上桌后
			{
				GameManager.GetTsdkManager().OnRenviNor(messageChat);
				Logger.Log("SendChatMessage-----------------U2TMsgChat");
			}
		}
	} 

	public void OnChatMessage(int localId, T2UOnChat message)
	{ 
		// Maps the sender's playerId to a local seat; messages from players not in M_PlayerData
		// are ignored.
		var playerData = PlayerDataMgr.Instance.M_PlayerData.FirstOrDefault(z => z.playerId == message.playerId);
		if (playerData != null)
		{
			HandleChatMessage(playerData.localSeatId, false, (ChatType)message.type, message.talkId, message);
		}
	}

	public void HandleChatMessage(int localSeatId, bool isLocalMessage, ChatType type, int talkId, T2UOnChat message)
	{
		Logger.Log("HandleChatMessage type = {0}", type);
		// Local and server messages both arrive here. The bubble is always attempted, and quick
		// phrases also play their matching sound.
		ShowBubble(localSeatId, type, talkId, message);
		if (type == ChatType.COMMONLANGUAGE)
		{
			PlayVoice(localSeatId, talkId, isLocalMessage);
		}
	}
	
	private void ShowBubble(int localSeatId, ChatType type, int talkId, T2UOnChat message)
	{
		// Drops out-of-range ids: any id of 105 or more, and phrase ids beyond the configured
		// list.
		if (talkId >= 105 || (type==ChatType.COMMONLANGUAGE && talkId >= ChatConfig.CommonLanguages.Length))
		{
			return;
		}

		string fileid = string.Empty;
		// For voice, the text field carries a file id. If something is already queued or the
		// microphone is open, the item is only queued and no bubble is drawn yet; PlayNewVoic
		// plays it later.
		if (type == ChatType.NEW_VOICE)
		{
			if (!TryReadTalkText(message, out fileid))
			{
				return;
			}
			if (VoiceList.Count > 0 || _bIsOpenMic)
			{
				VoiceList.Enqueue(fileid);
				SeatIdList.Enqueue(localSeatId);
				Logger.Log("ShowBubble localSeatId = {0} ", localSeatId);
				// When playback is paused and the cloud voice manager's IsSelf accepts this file
				// id, the pause is cleared and the queue advances at once.
				if (_bStopPlayFile && GameManager.GetCloudVoiceManager().IsSelf(fileid))
				{
					_bStopPlayFile = false;
					OnPlayRecordFilComplete(null);
				}
				return;
			}
		}

		// Seats 1 and 2 use the left bubble prefab; every other seat uses the right one.
		string position = localSeatId == 1 || localSeatId == 2 ? "Left" : "Right";
		GameObject chatBubblePrefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/Bubble " + position);
		Transform chat = NGUITools.AddChild(this.gameObject, chatBubblePrefab).transform;
		chat.GetComponent<ChatBubble>().type = type;
		UIWidget chatWidget = chat.transform.Find("Bubble").GetComponent<UIWidget>();
		
		var leftAnchor = new UIRect.AnchorPoint();
		var rightAnchor = new UIRect.AnchorPoint();
		var bottomAnchor = new UIRect.AnchorPoint();
		var topAnchor = new UIRect.AnchorPoint();
		
		// The anchor points are filled in place here, adjusted by the branches below, and assigned
		// to the widget at the end.
		InitAnchorPoint(localSeatId, leftAnchor, rightAnchor, bottomAnchor, topAnchor);

		if (type == ChatType.EXPRESSION)
		{
			UISprite expression = chat.Find("Bubble/Expression").GetComponent<UISprite>();
			expression.enabled=true;
			expression.spriteName = "chat_face_" + talkId;
			GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Chat);
		}
		else if (type == ChatType.NEW_VOICE)
		{
			Logger.Log("ShowBubble PlayRecordedFile localSeatId = {0} ", localSeatId);
			// The file plays at once but is still enqueued, so the queue head is the playing item
			// and OnPlayRecordFilComplete can dequeue it on completion.
			GameManager.GetCloudVoiceManager().PlayRecordedFile(fileid);
            VoiceList.Enqueue(fileid);
            SeatIdList.Enqueue(localSeatId);
            var message2 = chat.Find("Bubble/Message").gameObject;
			message2.SetActive(true);
		    // Tapping the voice bubble stops playback.
		    UIEventListener.Get(message2).onClick = ClickMessage;
		}
		else
		{
			UILabel label = chat.Find("Bubble/Word").GetComponent<UILabel>();
			label.enabled = true;
			if (type == ChatType.TEXT)
			{
				string text;
				// A zero length, or a failed read (buffer missing, length under 11, or length past
				// the buffer), shows "error" instead.
				if (message.talktextLen > 0 && TryReadTalkText(message, out text))
				{
					label.text = text;
				}
				else
				{
					label.text = "error";
				}
			}
			else if (type == ChatType.COMMONLANGUAGE)
			{
				label.text = ChatConfig.CommonLanguages[talkId];
			}
			// Bubbles widen with the text beyond an 80-unit base. Left-side seats grow their right
			// edge, and the others move their left edge outward. A 200-wide label on seat 1 moves
			// the right anchor from 171 to 291.
			if (localSeatId == 1 || localSeatId == 2)
			{
				rightAnchor.absolute += label.width - 80;
			}
			else
			{
				leftAnchor.absolute -= label.width - 80;
			}
		}

		chatWidget.leftAnchor = leftAnchor;
		chatWidget.rightAnchor = rightAnchor;
		chatWidget.bottomAnchor = bottomAnchor;
		chatWidget.topAnchor = topAnchor;
	}

	/// <summary>
	/// Recovers the text written at offset 11 of TalkText. The checks keep the read inside the
	/// buffer, since 11 + length equals talktextLen, which may not exceed the buffer size. The
	/// decoded string keeps the trailing '\0' added by AsyncSendChat.
	/// </summary>
	private static bool TryReadTalkText(T2UOnChat message, out string text)
	{
		text = string.Empty;
		int length = message.talktextLen - 11;
		if (message.TalkText == null || length < 0 || message.talktextLen > message.TalkText.Length)
		{
			return false;
		}
		text = Encoding.UTF8.GetString(message.TalkText, 11, length);
		return true;
	}

	//播放语言、表情音频
	private void PlayVoice(int localSeatId, int talkId, bool isLocalVoice) 
	{
		// Only quick phrases have sounds; ids past the list are ignored.
		if (talkId >= ChatConfig.CommonLanguages.Length)
		{
			return;
		}

		DateTime now = DateTime.Now;
		// One sound per 2 seconds across all seats; a skipped sound does not move lastVoice.
		if ((now - lastVoice) < VOICE_INVERVAL)
		{
			return;
		}
		lastVoice = now;

		TSoundKindType kindType = TSoundKindType.kSoundKind_Game;
		// Own phrases use the locally stored gender, treating anything not female as male. Other
		// seats ask MainGameViewController for that seat's sound kind.
		if (isLocalVoice)
		{
			kindType = LocalStorage.Gender != (byte)Gender.Female ? TSoundKindType.kSoundKind_Male : TSoundKindType.kSoundKind_Female;
		}
		else
		{
			kindType = GetComponent<MainGameViewController>().GetFilePathByGender(localSeatId);
		}
		
		// Phrase sounds are consecutive enum values starting at kGameSound_Chat_Common, so talkId
		// 3 plays the fourth one.
		GameTools.PlaySound(kindType, TSoundType.kGameSound_Chat_Common + talkId);
	}

	//播放完一条语音
	private void OnPlayRecordFilComplete(object[] arg1)
	{
		// While paused, completion does not advance the queue; OnContinuePlayFile resumes it.
		if (_bStopPlayFile)
		{
			return;
		}
		// Removes every voice bubble listening for this event before the next one is drawn.
		EventCenter.RaiseEvent(EventID.Event_DestoryChatBubble);
		if (VoiceList.Count <= 0)
		{
			return;
		}
		// Drops the finished item from both queues, then starts the new head if one remains.
		VoiceList.Dequeue();
		SeatIdList.Dequeue();
		if (VoiceList.Count > 0)
		{
			string fileid = VoiceList.Peek();
			int localSeatId = SeatIdList.Peek();
			PlayNewVoic(localSeatId, fileid);
		}
	}

	private void OnStopPlayFile(object[] arg1)
	{
		// Later completions are ignored until OnContinuePlayFile or the IsSelf path in ShowBubble
		// clears this flag.
		_bStopPlayFile = true;
		GameManager.GetCloudVoiceManager().StopPlayFile();
		EventCenter.RaiseEvent(EventID.Event_DestoryChatBubble);
	}

	private void OnContinuePlayFile(object[] arg1)
	{
		_bStopPlayFile = false;
		// A true first argument only clears the pause. Otherwise the queue advances as if the
		// current item had finished.
		if (arg1.Length > 0 && (bool)arg1[0])
		{
			return;
		}
		OnPlayRecordFilComplete(arg1);
	}

	private void PlayNewVoic(int localSeatId, string fileid)
	{
		// Draws a voice bubble and plays a file already in the queue. Unlike ShowBubble, it does
		// not enqueue, because callers pass the current head.
		Logger.Log("PlayNewVoic localSeatId = {0}", localSeatId);
		string position = localSeatId == 1 || localSeatId == 2 ? "Left" : "Right";
		GameObject chatBubblePrefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/Bubble " + position);
		Transform chat = NGUITools.AddChild(this.gameObject, chatBubblePrefab).transform;
		chat.GetComponent<ChatBubble>().type = ChatType.NEW_VOICE;
		UIWidget chatWidget = chat.transform.Find("Bubble").GetComponent<UIWidget>();
		var leftAnchor = new UIRect.AnchorPoint();
		var rightAnchor = new UIRect.AnchorPoint();
		var bottomAnchor = new UIRect.AnchorPoint();
		var topAnchor = new UIRect.AnchorPoint();
		InitAnchorPoint(localSeatId, leftAnchor, rightAnchor, bottomAnchor, topAnchor);  
		var message2 = chat.Find("Bubble/Message").gameObject;
		message2.SetActive(true);
		UIEventListener.Get(message2).onClick = ClickMessage;
		chatWidget.leftAnchor = leftAnchor;
		chatWidget.rightAnchor = rightAnchor;
		chatWidget.bottomAnchor = bottomAnchor;
		chatWidget.topAnchor = topAnchor;
		GameManager.GetCloudVoiceManager().PlayRecordedFile(fileid);
	}

	private void ClickMessage(GameObject obj)
	{
		GameManager.GetCloudVoiceManager().StopPlayFile();
	}

	private void OnOpenMic(object[] arg1)
	{
		_bIsOpenMic = true;
    }

    private void OnCloseMic(object[] arg1)
	{
		_bIsOpenMic = false;
		// When the microphone closes, the head item is played. It stays queued until its
		// completion dequeues it.
		if (VoiceList.Count <= 0)
		{
			return;
		}
		string fileid = VoiceList.Peek();
		int localSeatId = SeatIdList.Peek();
		PlayNewVoic(localSeatId, fileid);
	}

	private void InitAnchorPoint(int localSeatId, UIRect.AnchorPoint leftAnchor, UIRect.AnchorPoint rightAnchor, UIRect.AnchorPoint bottomAnchor, UIRect.AnchorPoint topAnchor)
	{
		// Positions a 116 by 68 box against the seat's info root. For seat 0, left -185 and right
		// -69 give 116, and bottom -34 and top 34 give 68. relative picks a point along the
		// target's edge (0 start, 0.5 middle, 1 end), and absolute offsets it in pixels.
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = personalInfoRoots[localSeatId];
		switch (localSeatId)
		{
		case 0:
			leftAnchor.relative = 1;
			leftAnchor.absolute = -185;
			rightAnchor.relative = 1;
			rightAnchor.absolute = -69;
			bottomAnchor.relative = 0.5f;
			bottomAnchor.absolute = -34;
			topAnchor.relative = 0.5f;
			topAnchor.absolute = 34;
			break;
		case 1:
			leftAnchor.relative = 0;
			leftAnchor.absolute = 55;
			rightAnchor.relative = 0;
			rightAnchor.absolute = 171;
			bottomAnchor.relative = 0;
			bottomAnchor.absolute = 108;
			topAnchor.relative = 0;
			topAnchor.absolute = 176;
			break;
		case 2:
			leftAnchor.relative = 0;
			leftAnchor.absolute = 70;
			rightAnchor.relative = 0;
			rightAnchor.absolute = 186;
			bottomAnchor.relative = 0.5f;
			bottomAnchor.absolute = -29;
			topAnchor.relative = 0.5f;
			topAnchor.absolute = 39;
			break;
		case 3:
			leftAnchor.relative = 0.5f;
			leftAnchor.absolute = -164;
			rightAnchor.relative = 0.5f;
			rightAnchor.absolute = -48;
			bottomAnchor.relative = 1;
			bottomAnchor.absolute = -107;
			topAnchor.relative = 1;
			topAnchor.absolute = -39;
			break;
		}
	}
	
}
