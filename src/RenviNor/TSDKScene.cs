namespace RenviNor
{
    /// <summary>
    /// Scene flags of the marquee notices (SceneFlag of T2UMsgGnaNotify).
    /// </summary>
    public enum TSDKScene
    {
        ShuiGuoPiaoPiao = 24300,
    }
}
