/*
 * Four-byte request holding only cmdId; one int leaves nothing for default layout to pad.
 */
namespace RenviNor
{
    public struct U2TChallengeMatchInfoReq
    {
        public int cmdId;
    }
}
