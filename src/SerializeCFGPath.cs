/*
 * Keeps a possible white-list config path in player preferences under the key
 * PossibleLogConfigPath, via the helper's NoUserInfo calls, and reads it back with a
 * caller-supplied fallback.
 */
using UnityEngine;

public static class SerializeCFGPath {
    public static string GetWhiteListPath(string defaultPath = "-")
    {
        string path = string.Empty;

        return path;
    }

    public static void SetPossibleWhiteListPath(string path)
    {
        // Null or empty paths are ignored; a PlayerPrefsException is logged, not rethrown.
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        try
        {
            PlayerPrefsHelper.SetStringNoUserInfo("PossibleLogConfigPath", path);
        }
        catch (PlayerPrefsException e)
        {
            Logger.Log("WHITELIST(possible) Failed:" + e.ToString());
        }
    }

    public static string GetPossibleWhiteListPath(string defaultPath = "-")
    {
        return PlayerPrefsHelper.GetStringNoUserInfo("PossibleLogConfigPath", defaultPath);
    }
}
