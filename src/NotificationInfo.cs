/*
 * Models the notification configuration read by XmlSerializer: a local push switch and a list of
 * scheduled notifications, each carrying a day, hour and minute, a title, a user type and a list
 * of content strings.
 */
using System.Xml.Serialization;

[XmlRoot("NotificationConfig")]
public class NotificationConfig
{
    /// <summary>
    /// 本地推送开关
    /// </summary>
    [XmlElement("LocalPushSwitch")]
    public LocalPushSwitch localPushSwitch { get; set; }

    [XmlArray("NotificationLib"), XmlArrayItem("Notification")]
    public NotificationInfo[] notificationInfo { get; set; }
}

public class LocalPushSwitch
{
    [XmlAttribute("enable")]
    public int Enable { get; set; }
}

public class NotificationInfo
{
    [XmlAttribute("type")]
    public int type { get; set; }
    [XmlAttribute("day")]
    public int day { get; set; }
    [XmlAttribute("hour")]
    public int hour { get; set; }
    [XmlAttribute("minute")]
    public int minute { get; set; }
    [XmlAttribute("title")]
    public string title { get; set; }
    [XmlAttribute("userType")]
    public int userType { get; set; }

    /// <summary>
    /// Content strings come from &lt;Content&gt;&lt;Editor content="..."/&gt;&lt;/Content&gt;; a
    /// missing Content element leaves editors null.
    /// </summary>
    [XmlArrayItem("Editor"), XmlArray("Content")]
    public ContentInfo[] editors { get; set; }
}

public class ContentInfo
{
    [XmlAttribute("content")]
    public string content { get; set; }
}
