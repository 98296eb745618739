/*
 * Defines serializable data holders for group, guild and media-sharing calls, each deriving from
 * ApolloBufferBase and overriding WriteTo and ReadFrom. WriteTo pushes fields into an
 * ApolloBufferWriter one at a time, and ReadFrom pulls them back from an ApolloBufferReader in
 * exactly the same sequence, so the field order in each pair of methods is the record layout.
 * ApolloQQGroupInfoV2 nests a list of ApolloQQGroup records, and ApolloImgPaths carries a list of
 * strings. Apart from ApolloImgPaths, whose constructor creates an empty list, the constructors
 * leave fields at their defaults, so strings and lists start as null.
 */
using System.Collections.Generic;

namespace Apollo
{
    /// <summary>
    /// 获取群成员信息
    /// </summary>
    public class ApolloWXGroupInfo : ApolloBufferBase
    {
        // 群成员的openid列表
        public string openIdList;
        // 群成员数量
        public string memberNum;
        // 群聊房间地址
        public string chatRoomURL;
        // 拉取群成员openid列表的status
        public int status;

        public ApolloWXGroupInfo()
        {
        }

        /// <summary>
        /// The four writes form the record layout; ReadFrom below must read the same types in the
        /// same order, or every later field is taken from the wrong position.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(this.openIdList);
            writer.Write(this.memberNum);
            writer.Write(this.chatRoomURL);
            writer.Write(this.status);
        }

        /// <summary>
        /// Fills this existing instance through ref parameters, mirroring WriteTo field for field.
        /// </summary>
        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref this.openIdList);
            reader.Read(ref this.memberNum);
            reader.Read(ref this.chatRoomURL);
            reader.Read(ref this.status);
        }
    }

    public class ApolloQQGroup : ApolloBufferBase
    {
        public string groupId;
        public string groupName;

        public ApolloQQGroup()
        {
        }

        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(this.groupId);
            writer.Write(this.groupName);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref this.groupId);
            reader.Read(ref this.groupName);
        }
    }

    /// <summary>
    /// 获取QQ群信息
    /// </summary>
    public class ApolloQQGroupInfoV2 : ApolloBufferBase
    {
        /// <summary>
        /// 成员关系
        /// </summary>
        public int relation;

        /// <summary>
        /// 帮派Id
        /// </summary>
        public string guildId;

        /// <summary>
        /// 帮派名称
        /// </summary>
        public string guildName;

        /// <summary>
        /// Holds the nested group records; it starts as null because the constructor does not
        /// create it.
        /// </summary>
        public List<ApolloQQGroup> qqGroups;

        public ApolloQQGroupInfoV2()
        {
        }

        /// <summary>
        /// The scalar and string fields go first and the group list last; a new field has to be
        /// inserted at the same position in both WriteTo and ReadFrom.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(this.relation);
            writer.Write(this.guildId);
            writer.Write(this.guildName);
            writer.Write(this.qqGroups);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref this.relation);
            reader.Read(ref this.guildId);
            reader.Read(ref this.guildName);
            reader.Read(ref this.qqGroups);
        }
    }

    /// <summary>
    /// 获取游戏内帮会信息
    /// </summary>
    public class ApolloGameGuild : ApolloBufferBase
    {
        public string guildId;
        public string guildName;
        public string leaderOpenId;
        public string leaderRoleId;
        public string leaderZoneId;

        public string zoneId;
        public string partition;
        public string roleId;
        public string roleName;

        public string userZoneId;
        public string userLabel;
        public string nickName;
        public string type;
        public string areaId;

        public ApolloGameGuild()
        {
        }

        /// <summary>
        /// Fourteen strings are written in declaration order; the reading side depends on that
        /// order, not on the field names.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(this.guildId);
            writer.Write(this.guildName);
            writer.Write(this.leaderOpenId);
            writer.Write(this.leaderRoleId);
            writer.Write(this.leaderZoneId);
            writer.Write(this.zoneId);
            writer.Write(this.partition);
            writer.Write(this.roleId);
            writer.Write(this.roleName);
            writer.Write(this.userZoneId);
            writer.Write(this.userLabel);
            writer.Write(this.nickName);
            writer.Write(this.type);
            writer.Write(this.areaId);
        }

        /// <summary>
        /// Reads the fourteen strings back in the order WriteTo used; reordering only one of the
        /// two lists shifts every following value into the wrong field.
        /// </summary>
        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref this.guildId);
            reader.Read(ref this.guildName);
            reader.Read(ref this.leaderOpenId);
            reader.Read(ref this.leaderRoleId);
            reader.Read(ref this.leaderZoneId);
            reader.Read(ref this.zoneId);
            reader.Read(ref this.partition);
            reader.Read(ref this.roleId);
            reader.Read(ref this.roleName);
            reader.Read(ref this.userZoneId);
            reader.Read(ref this.userLabel);
            reader.Read(ref this.nickName);
            reader.Read(ref this.type);
            reader.Read(ref this.areaId);
        }
    }

    public class ApolloImgPaths : ApolloBufferBase
    {
        public List<string> ImgPaths;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ApolloImgPaths()
        {
            // Creating the list here means a new instance holds zero paths rather than a null
            // list.
            ImgPaths = new List<string>();
        }

        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(this.ImgPaths);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            // Passed by ref, so the reader can replace the list created in the constructor.
            reader.Read(ref this.ImgPaths);
        }
    }

    public class ApolloVideoParams : ApolloBufferBase
    {
        public string videoPath;

        public ApolloVideoParams()
        {
        }

        /// <summary>
        /// Single-field record: only the video path goes into the buffer.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(this.videoPath);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref this.videoPath);
        }
    }
}
