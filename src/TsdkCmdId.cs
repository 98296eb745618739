/// <summary>
/// SDK command ids sent by the activity buttons.
/// </summary>
public enum TsdkCmdId
{
    E_CMD_LUCKYWHEEL_STATUS_REQ = RenviNor.UnityToTSDK.ReqLuckyWheelStatus,
}
