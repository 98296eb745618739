/*
 * Finds the configured match whose scene id equals a given one, searching the Olympic list, the
 * Tst list, or both in that order. Each lookup reads the config Root afresh, skips entries that
 * have no scene id, and returns the first hit or null.
 */
using Config.Match;
using System.Linq;

namespace Olympic
{
    public static class Scene
    {
        public static MatchItem GetOlympicMatchBySceneId(int sceneId)
        {
            Root mcs = GameManager.GetConfigManager().GetConfig<Root>();
            if (mcs == null || mcs.OlympicMatch == null)
            {
                Logger.Log("MatchItem GetMatchBySceneID mcs == null sceneId=" + sceneId);
                return null;
            }

            // When scene ids repeat, the first entry in config order wins.
            return mcs.OlympicMatch.FirstOrDefault(m => m.SceneId != null && m.SceneId.Value == sceneId);
        }

        public static MatchItem GetTstMatchBySceneId(int sceneId)
        {
            Root mcs = GameManager.GetConfigManager().GetConfig<Root>();
            if (mcs == null || mcs.TstMatch == null)
            {
                Logger.Log("MatchItem GetTstMatchBySceneId mcs.TstMatch = null sceneId=" + sceneId);
                return null;
            }

            return mcs.TstMatch.FirstOrDefault(m => m.SceneId != null && m.SceneId.Value == sceneId);
        }

        /// <summary>
        /// Olympic entries win over Tst entries with the same scene id; unlike the two methods
        /// above, this one logs nothing.
        /// </summary>
        public static MatchItem GetMatch(int sceneId)
        {
            Root mcs = GameManager.GetConfigManager().GetConfig<Root>();
            if (mcs == null || mcs.OlympicMatch == null)
            {
                return null;
            }

            MatchItem match = mcs.OlympicMatch.FirstOrDefault(m => m.SceneId != null && m.SceneId.Value == sceneId);
            if (match != null)
            {
                return match;
            }

            if (mcs.TstMatch == null)
            {
                return null;
            }

            match = mcs.TstMatch.FirstOrDefault(m => m.SceneId != null && m.SceneId.Value == sceneId);
            return match;
        }
    }
}
