/*
 * An empty XML-serializable class bound to an itemcfg root element.
 */
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot("itemcfg")]
public class ActiveConfig {
 
}
