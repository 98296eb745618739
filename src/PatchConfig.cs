/*
 * Holds a version string and a URL as two plain settable properties.
 */
using UnityEngine;

public class PatchConfig
{
    public string VER
    {
        get;
        set;
    }
    public string URL
    {
        get;
        set;
    }
}
