/*
 * Six log levels numbered 0 to 5 in declared order, S first and V last.
 */
namespace Apollo.Plugins.Msdk
{
    public enum ApolloBuglyLogLevel
    {
        ApolloBuglyLogLevelS = 0,
        ApolloBuglyLogLevelE = 1,
        ApolloBuglyLogLevelW = 2,
        ApolloBuglyLogLevelI = 3,
        ApolloBuglyLogLevelD = 4,
        ApolloBuglyLogLevelV = 5,
    }
}
