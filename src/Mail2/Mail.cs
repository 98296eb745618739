using System;

namespace Mail2
{
    /// <summary>
    /// One mail of the mailbox: a system mail (text or a reward claimed by its CGI URL) or a gift
    /// a friend sent (beans or charm).
    /// </summary>
    public class Mail
    {
        public int ID;
        public Type Type;
        public DateTime? SendAt;
        public SystemMail SystemMailDetails;
        public FriendMail FriendMailDetails;

        public class SystemMail
        {
            public string NickName;
            public string Text;
            public string CgiUrl;
            public int BtnShowType;
            public int Action;
            public Item.Type Reward;
            public int RewardItemID;
            public int RewardAmount;
        }

        public class FriendMail
        {
            public enum Type
            {
                Bean,
                Charm,
            }

            public uint Uin;
            public string NickName;
            public string AvatarUrl;
            public Type Reward;
            public int RewardAmount;
            // The name of the gift a charm mail brings.
            public string AdditionalText;
        }
    }
}
