/*
 * Decides whether a named feature is switched on for iOS builds, using version-aware switches read
 * from the loaded iOS config, and holds the XML-mapped types those switches are built from. On
 * other platforms every feature is on. On iOS, Enabled finds the feature's switch, checks its
 * version ranges against a fixed version string, then falls back to a default entry or to the
 * switch's own flag. Any failure on the way ends in a hard-coded per-feature fallback.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System;

//获取IOS开关
public class IOSFunctionConfig 
{
    public static bool Enabled(string functionName)
    {
        // Non-iOS players skip the config entirely, so any feature name, known or not, returns
        // true here.
        if (Application.platform != RuntimePlatform.IPhonePlayer) return true;
               
        try
        {
            IOSPrivateConfig iosconfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
            IOSFunctionSwitch destSwitch;
            // Matching is case-insensitive. An unknown name throws, and the catch below turns that
            // into false.
            switch (functionName.ToLower())
            {
                case "share":
                    destSwitch = iosconfig.IOSFunction.Share;
                    break;
                case "invite":
                    destSwitch = iosconfig.IOSFunction.Invite;
                    break;
                case "buluo":
                    destSwitch = iosconfig.IOSFunction.Buluo;
                    break;
                case "gamecircle":
                    destSwitch = iosconfig.IOSFunction.GameCircle;
                    break;
                case "fuzzyrank":
                    destSwitch = iosconfig.IOSFunction.FuzzyRank;
                    break;
                case "friendroom":
                    destSwitch = iosconfig.IOSFunction.FriendRoom;
                    break;
                case "activities":
                    destSwitch = iosconfig.IOSFunction.SysActivities;
                    break;
                case "report":
                    destSwitch = iosconfig.IOSFunction.ReportEnable;
                    break;
                case "closebbs":
                    destSwitch = iosconfig.IOSFunction.CloseBBS;
                    break;
                default:
                    throw new ArgumentException();
            }

            // && binds tighter than ||, so this reads as "has at least one override, or has a
            // default". A switch with neither returns its own Enabled flag below.
            if (destSwitch.VersionOverrides != null && destSwitch.VersionOverrides.Length > 0 || destSwitch.Default != null)
            {
                string curVersion = "3.9.33"; 
                Ver0 curVer = new Ver0(curVersion);
                // Overrides are tried in array order and the first range containing the version
                // wins. With from="3.9.33" to="3.9.33" enabled="0", the version matches and false
                // is returned before the default is looked at.
                for (int i = 0; destSwitch.VersionOverrides != null && i < destSwitch.VersionOverrides.Length; i++)
                {
                    var verRange = destSwitch.VersionOverrides[i];
                    var from = new Ver0(verRange.From);
                    var to = new Ver0(verRange.To);
                    // A range whose start is above its end can never match, so it is skipped
                    // rather than treated as an error.
                    if (from > to)
                    {
                        continue;
                    }
                    if (from <= curVer && curVer <= to)
                    {
                        return verRange.Enabled;
                    }
                }
                if (destSwitch.Default != null)
                {
                    return destSwitch.Default.Enabled;
                }
                else
                {
                    // This is caught below, so a switch that has overrides but no default and no
                    // matching range ends in the hard-coded fallback.
                    throw new InvalidOperationException("iosfunction has neither version override nor value.");
                }
            }
            else
            {
                return destSwitch.Enabled;
            }
        }
        catch (Exception)
        {
            // Reached on any exception, including a missing config or an unknown name. Only share
            // and invite fall back to enabled; report has no case and lands in default as false.
            switch (functionName.ToLower())
            {
                case "share":
                    return true;
                case "invite":
                    return true;
                case "buluo":
                    return false;
                case "gamecircle":
                    return false;
                case "fuzzyrank":
                    return false;
                case "friendroom":
                    return false;
                case "activities":
                    return false;
                case "closebbs":
                    return false;
                default:
                    return false;
            }
        }
    }

    [XmlElement("share")]
    public IOSFunctionSwitch Share { get; set; }

    [XmlElement("invite")]
    public IOSFunctionSwitch Invite { get; set; }

    [XmlElement("buluo")]
    public IOSFunctionSwitch Buluo { get; set; }

    [XmlElement("gamecircle")]
    public IOSFunctionSwitch GameCircle { get; set; }

    [XmlElement("fuzzyrank")]
    public IOSFunctionSwitch FuzzyRank { get; set; }

    [XmlElement("friendroom")]
    public IOSFunctionSwitch FriendRoom { get; set; }

    [XmlElement("activities")]
    public IOSFunctionSwitch SysActivities { get; set; }

    [XmlElement("report")]
    public IOSFunctionSwitch ReportEnable { get; set; }

    [XmlElement("closebbs")]
    public IOSFunctionSwitch CloseBBS { get; set; }
}
/*
<share>
  <default enabled="1" />
  <version from="3.9.33" to="3.9.33" enabled="0" />
</share> 
*/

//新增 IOSFunctionSwitch结构，现有xml中不处理默认值为空的情况
/*
<fuzzyrank>
<default enabled=”1” />
</fuzzyrank>
*/
public class IOSDefaultVersionRange
{
    /// <summary>
    /// Kept as an int so the XML can carry digits; the Enabled property reads it as a flag.
    /// </summary>
    [XmlAttribute("enabled")]
    public int _enabled;

    public bool Enabled
    {
        get
        {
            // Only exactly 1 counts as on, so 0, 2 or a missing attribute all read as off.
            return _enabled == 1;
        }
    }
}

//<version from="3.9.33" to="3.9.33" enabled="0" />
public class IOSVersionRange
{
    /// <summary>
    /// From and To are parsed by Ver0 in Enabled, and both bounds are inclusive.
    /// </summary>
    [XmlAttribute("from")]
    public string From;

    [XmlAttribute("to")]
    public string To;

    [XmlAttribute("enabled")]
    public int _enabled;

    public bool Enabled
    {
        get
        {
            return _enabled == 1;
        }
    }
}
