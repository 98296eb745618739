using ProtoBuf;

namespace Configuration
{
    /// <summary>
    /// One activity or notice of the activity centre, as the server's customize configs carry it
    /// (protobuf records read by ActivityConfigLoader). type 0 and 3 are activities, others notices.
    /// beginValidTime "0" means permanent and "-1" hides the date. awardList is "itemId:count"
    /// pairs separated by ';'.
    /// </summary>
    [ProtoContract]
    public class ActivityConfig
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int type;
        [ProtoMember(3)]
        public string title;
        [ProtoMember(4)]
        public int titleTag;
        [ProtoMember(5)]
        public string description;
        [ProtoMember(6)]
        public string banner;
        [ProtoMember(7)]
        public string rule;
        [ProtoMember(8)]
        public string action;
        [ProtoMember(9)]
        public string beginValidTime;
        [ProtoMember(10)]
        public string endValidTime;
        [ProtoMember(11)]
        public int missionID;
        [ProtoMember(12)]
        public int redFlag;
        [ProtoMember(13)]
        public string awardList;
    }
}
