/*
 * Holds the request and the result of a real-name authentication, both serialized through
 * ApolloBufferBase. Enum fields are written as ints, and the result's ReadFrom reads ints and
 * casts them back, so enum values travel as their numeric codes.
 */
namespace Apollo
{
    /// <summary>
    /// 实名认证参数
    /// </summary>
    public class ApolloRealNameAuthInfo : ApolloBufferBase
    {
        public int ProvinceID;
        public ApolloIDType IdType;
        public string IdentityNum;
        public string Name;
        public string City;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ApolloRealNameAuthInfo()
        {
            ProvinceID = 0;
            IdType = ApolloIDType.IDCards;
            IdentityNum = string.Empty;
            Name = string.Empty;
            City = string.Empty;
        }

        /// <summary>
        /// The order is province, ID type, identity number, name, city; ReadFrom must follow the
        /// same order.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(ProvinceID);
            writer.Write((int)IdType);
            writer.Write(IdentityNum);
            writer.Write(Name);
            writer.Write(City);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref ProvinceID);
            reader.Read(ref IdType);
            reader.Read(ref IdentityNum);
            reader.Read(ref Name);
            reader.Read(ref City);
        }
    }

    /// <summary>
    /// 实名认证结果
    /// </summary>
    public class ApolloRealNameAuthResult : ApolloBufferBase
    {
        public ApolloPlatform Platform;
        public ApolloResult Ret;
        public int ErrorCode;
        public string Desc;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ApolloRealNameAuthResult()
        {
            Platform = ApolloPlatform.None;
            Ret = ApolloResult.Unknown;
            ErrorCode = -1;
            Desc = string.Empty;
        }

        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write((int)Platform);
            writer.Write((int)Ret);
            writer.Write(ErrorCode);
            writer.Write(Desc);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            // Temporaries take the raw ints, and the enum fields are assigned only after all four
            // reads; an int with no matching enum member is still stored as that number.
            int platform = 0;
            int ret = 0;
            reader.Read(ref platform);
            reader.Read(ref ret);
            reader.Read(ref ErrorCode);
            reader.Read(ref Desc);

            Platform = (ApolloPlatform)platform;
            Ret = (ApolloResult)ret;
        }
    }
}
