/*
 * Holds the settings of one local notification and moves them through an ApolloBufferWriter or
 * ApolloBufferReader as a fixed sequence of fields. WriteTo and ReadFrom walk the same fields in
 * the same order, eight numbers followed by fourteen strings. Position alone pairs each value with
 * its field. The constructor sets the push type and action type to 1 and sets the other numeric
 * options to -1.
 */
using System;

namespace Apollo.Plugins.Msdk
{
    /**
     * 本地消息结构体，用于设备解析
     * 
     * @since	V1.0
     */
    public class LocalMessage : ApolloBufferBase
    {
        public int Type; //推送类型
        public int ActionType; //消息透传的动作类型(1.包名 2.指定页面 3.Url 目前支持1 和 3)

        public int IconType;
        public int Lights;

        public int Ring;
        public int Vibrate;
        public int StyleId;
        public long BuilderId; //安卓：设置Notifaction 的 builderID;iOS：本地消息识别码，表示应用内同一AppID下消息唯一性；青云中消息ID功能设置。

        public string Content;
        public string CustomContent; //支持JSON格式，用户自定义的键值对，选填。
        public string Activity;
        public string PackageDownloadUrl; //应用下载地址
        public string PackageName; //应用包名, 当ActionType=1时必须填写
        public string IconRes; //只传文件名，不带后缀
        /// <summary>
        /// Date, Hour and Min are kept as strings and passed on unchanged, and no format is checked
        /// here.
        /// </summary>
        public string Date;

        public string Hour;
        public string Intent;
        public string Min;
        public string Title;
        public string Url; //跳转Url, 当ActionType=3时必须填写
        public string RingRaw; //声音的名称，不带后缀, 必须在raw文件夹下
        public string SmallIcon; //仅android生效，传入""为跟随系统，传入其他为使用自定义的smallicon

        public LocalMessage() : base()
        {
            //MSDK定义 TYPE_LBS_TEST 推送类型
            Type = 1;

            //MSDK定义 ACTION_TYPE_PACKAGE_NAME 消息透传动作类型
            ActionType = 1;

            IconType = -1;
            Lights = -1;
            Ring = -1;
            Vibrate = -1;
            StyleId = -1;
            BuilderId = -1;
        }

        /// <summary>
        /// Adding, removing or reordering a field here needs the same change in ReadFrom, or every
        /// later value is read into the wrong field.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(Type);
            writer.Write(ActionType);
            writer.Write(IconType);
            writer.Write(Lights);
            writer.Write(Ring);
            writer.Write(Vibrate);
            writer.Write(StyleId);
            // BuilderId is written as a long, so the reader must read it as a long at this same
            // position.
            writer.Write(BuilderId);
            writer.Write(Content);
            writer.Write(CustomContent);
            writer.Write(Activity);
            writer.Write(PackageDownloadUrl);
            writer.Write(PackageName);
            writer.Write(IconRes);
            writer.Write(Date);
            writer.Write(Hour);
            writer.Write(Intent);
            writer.Write(Min);
            writer.Write(Title);
            writer.Write(Url);

            //声音的名称，不带后缀, 必须在raw文件夹下
            writer.Write(RingRaw);
            writer.Write(SmallIcon);
        }

        /// <summary>
        /// Reads the fields in the exact order WriteTo emits them, and each Read overwrites the
        /// constructor defaults.
        /// </summary>
        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref Type);
            reader.Read(ref ActionType);
            reader.Read(ref IconType);
            reader.Read(ref Lights);
            reader.Read(ref Ring);
            reader.Read(ref Vibrate);
            reader.Read(ref StyleId);
            reader.Read(ref BuilderId);
            reader.Read(ref Content);
            reader.Read(ref CustomContent);
            reader.Read(ref Activity);
            reader.Read(ref PackageDownloadUrl);
            reader.Read(ref PackageName);
            reader.Read(ref IconRes);
            reader.Read(ref Date);
            reader.Read(ref Hour);
            reader.Read(ref Intent);
            reader.Read(ref Min);
            reader.Read(ref Title);
            reader.Read(ref Url);
            reader.Read(ref RingRaw);
            reader.Read(ref SmallIcon);
        }
    }
}
