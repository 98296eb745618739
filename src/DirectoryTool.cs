/*
 * Supplies the file-system locations the game reads and writes, wrapping Unity's Application paths
 * with fallbacks and an overridable path, and builds URLs for files under StreamingAssets.
 */
using UnityEngine;

    public static class DirectoryTool
    {

        public static string persistentDataPath
        {
            get
            {
                // If Unity reports a null or empty path, a fixed Android app data directory is
                // returned instead; temporaryCachePath below falls back to the same directory.
                if (Application.persistentDataPath != null && Application.persistentDataPath != string.Empty)
                {
                    return Application.persistentDataPath;
                }
                else
                {
                    return "/data/data/com.tencent.qqgame.qqhlupwvga";
                }
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                if (Application.temporaryCachePath != null && Application.temporaryCachePath != string.Empty)
                {
                    return Application.temporaryCachePath;
                }
                else
                {
                    return "/data/data/com.tencent.qqgame.qqhlupwvga";
                }
            }
        }

        static string strValviDorPath = null;
        public static string ValviDorPath
        {
            get
            {
                // Until a value is set, this reads Application.temporaryCachePath directly,
                // without the fallback above; setting null restores that default.
                if (strValviDorPath == null)
                {
                    return Application.temporaryCachePath;
                }
                else
                {
                    return strValviDorPath;
                }
            }
            set
            {
                strValviDorPath = value;
            }
        }

        public static string LocalPathToStreamingAssetsPath(string localPath)
        {
            if (Application.platform == RuntimePlatform.Android)
                return "jar:file://" + Application.dataPath + "!/assets/" + localPath;
            return "file://" + Application.streamingAssetsPath + "/" + localPath;
        }



    }
