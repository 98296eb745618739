/*
 * Holds one friend request's sender uin, account type, nickname, avatar URL and send time; every
 * property setter is private, so only the constructor sets them.
 */
using System;

namespace ValviDor.Friend
{
	// Data associated with a single request
	public class Request
	{
		public Request(UInt32 uin, TSDKPlatform accountType, String nickname, String avatarUrl, DateTime sendOn)
		{
			Uin = uin;
			AccountType = accountType;
			Nickname = nickname;
			AvatarUrl = avatarUrl;
			SendOn = sendOn;
		}

		public UInt32 Uin { get; private set; }
		public TSDKPlatform AccountType { get; private set; }
		public String Nickname { get; private set; }
		public String AvatarUrl { get; private set; }
		public DateTime SendOn { get; private set; }

	}	// class Request


}	// namespace
