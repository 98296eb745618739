// Stand-in for the Apollo sign-in SDK's notice service (vendor code, not available). The real SDK
// pulls notices from its notice server at login; this one hands out the notices put in Notices
// (none unless the game-server stand-in adds some), filtered by scene and type.
using System.Collections.Generic;

namespace Apollo
{
    public enum APOLLO_NOTICETYPE
    {
        APO_NOTICETYPE_ALERT = 0,
        APO_NOTICETYPE_SCROLL = 1,
        APO_NOTICETYPE_ALL = 2,
    }

    public enum APOLLO_NOTICE_CONTENTTYPE
    {
        APO_CONTENTTYPE_TEXT = 0,
        APO_CONTENTTYPE_IMAGE = 1,
        APO_CONTENTTYPE_WEB = 2,
    }

    public class ApolloNoticePicData
    {
        public string PicPath;
    }

    public class ApolloNoticeData
    {
        public APOLLO_NOTICETYPE MsgType;
        public string MsgScene;
        public APOLLO_NOTICE_CONTENTTYPE ContentType;
        public string StartTime;
        public string EndTime;
        public string MsgTitle;
        public string MsgContent;
        public string MsgUrl;
        public List<ApolloNoticePicData> PicDataList = new List<ApolloNoticePicData>();
    }

    public class ApolloNoticeInfo
    {
        public List<ApolloNoticeData> DataList = new List<ApolloNoticeData>();
    }

    public interface INotice : IApolloService
    {
        void GetNoticeData(APOLLO_NOTICETYPE type, string scene, ref ApolloNoticeInfo info);
    }

    public class ApolloNoticeService : INotice
    {
        public static readonly List<ApolloNoticeData> Notices = new List<ApolloNoticeData>();

        public void GetNoticeData(APOLLO_NOTICETYPE type, string scene, ref ApolloNoticeInfo info)
        {
            info = new ApolloNoticeInfo();
            foreach (ApolloNoticeData notice in Notices)
            {
                if (notice.MsgScene == scene && (type == APOLLO_NOTICETYPE.APO_NOTICETYPE_ALL || notice.MsgType == type))
                {
                    info.DataList.Add(notice);
                }
            }
        }
    }
}
