// Stand-in for the payment SDK's answer record (billing, vendor code, not available), as
// PayWrapper hands it to its callers.
namespace Apollo
{
    public enum ApolloPayMpStatus
    {
        Success = 0,
        Fail = 1,
    }

    public class ApolloPayResponseInfo : ApolloBufferBase
    {
        public ApolloPayMpStatus mpStatus;
        public string rstMsg;

        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write((int)mpStatus);
            writer.Write(rstMsg);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref mpStatus);
            reader.Read(ref rstMsg);
        }
    }
}
