/*
 * Turns a scene id into a display name for the share and match screens. GetRoomType classifies the
 * id by probing lookup tables in a fixed order. GetSceneName switches on that type and takes the
 * name from the matching config section, returning "-" when nothing matches. Both methods fetch
 * the match config and the private config from the config manager on every call, so nothing is
 * cached here.
 */
using UnityEngine;
using System.Linq;
using ValviDor;

using Config.Match;

public class SceneInfo {
    public static string GetSceneName(uint sceneID = 0)
    {
        string sceneName = "-";
        // An id of 0, the default, means the current scene stored in LocalStorage.
        uint id = sceneID != 0 ? sceneID : LocalStorage.SceneId;
        ROOM_TYPE type = GetRoomType(id);

        IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        Config.Match.Root match = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();

        switch (type)
        {
            case ROOM_TYPE.NORMAL:
                // This one id gets a fixed label instead of a table lookup.
                if (id == 9243)
                {
                    sceneName = "休闲场";
                }
                else
                {
                    // A normal scene's name joins a field name and a level name. The scene's
                    // FieldType selects a field entry, and its LevelType selects a level inside
                    // that field; field "A" with level "B" gives "A-B". No loop breaks, so if
                    // several entries match, the last one wins.
                    NewSceneDetailItem[] newScenes = config.NewSceneDetailList;
                    FieldMappingT[] fields = config.FieldMapping;
                    for (int i = 0; newScenes != null && i < newScenes.Length; i++)
                    {
                        if (newScenes[i].SceneID != id)
                        {
                            continue;
                        }

                        for (int j = 0; fields != null && j < fields.Length; j++)
                        {
                            if (fields[j].FieldID != newScenes[i].FieldType)
                            {
                                continue;
                            }

                            LevelMappingT[] levels = fields[j].Levels;
                            for (int k = 0; levels != null && k < levels.Length; k++)
                            {
                                if (levels[k].LevelID == newScenes[i].LevelType)
                                {
                                    sceneName = fields[j].FieldName + "-" + levels[k].LevelName;
                                }
                            }
                        }
                    }
                }
                break;
            case ROOM_TYPE.FRIEND_ROOM:
                FriendToPlaySceneinfo friendSceneInfo = config.GetPlaySceneInfo(id);
                if (friendSceneInfo != null)
                {
                    sceneName = friendSceneInfo.SceneName;
                }
                break;
            case ROOM_TYPE.CHALLENGE_MATCH:
            case ROOM_TYPE.BREAKTHROUGH_MATCH:
            case ROOM_TYPE.SPEED_MATCH:
                if (match != null && match.HasMatchID(id))
                {
                    sceneName = match.GetMatch(id).Name;
                }
                break;
            case ROOM_TYPE.OLYMPIC_MATCH:
                // Olympic and TST names are chosen by the stored series id rather than the scene
                // id. A name is used only when the stored match id equals the configured overall
                // id or TST roll id. A null match config ends the loop at once, leaving "-".
                for (int i = 0; match != null && i < match.OlympicMatch.Length; i++ )
                {
                    if (LocalStorage.SeriesID == match.OlympicMatch[i].SeriesId.Value &&
                        LocalStorage.MatchID == match.OlympicSettings.OverallMatchId.Value )
                    {
                        sceneName = match.OlympicMatch[i].Name;
                    }
                }
                break;

            case ROOM_TYPE.TST_ROOM:
                for (int i = 0; match != null && i < match.TstMatch.Length; i++)
                {
                    if (LocalStorage.SeriesID == match.TstMatch[i].SeriesId.Value &&
                        LocalStorage.MatchID == match.RollType.TypeOfRoll.Tst.Value )
                    {
                        sceneName = match.TstMatch[i].Name;
                    }
                }
                break;
            case ROOM_TYPE.FINE_FRIEND:
                sceneName = "找朋友玩法";
                break;
        }
        return sceneName;
    }

    /// <summary>
    /// The first table that contains the id decides the type, so an id listed as both a challenge
    /// and a speed match is a challenge match. An id found nowhere, or a new-scene entry whose
    /// FieldType is not 4, is NORMAL.
    /// </summary>
    public static ROOM_TYPE GetRoomType(uint sceneId)
    {
        if (Olympic.Scene.GetOlympicMatchBySceneId((int)sceneId) != null)
        {
            return ROOM_TYPE.OLYMPIC_MATCH;
        }

        if (Olympic.Scene.GetTstMatchBySceneId((int)sceneId) != null)
        {
            return ROOM_TYPE.TST_ROOM;
        }

        Config.Match.Root matchRoot = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();

        MatchItem[] challengeMatch = matchRoot.ChallengeMatch;
        if (challengeMatch != null && challengeMatch.Any(delegate(Config.Match.MatchItem t) { return t.ID == sceneId; }))
        {
            return ROOM_TYPE.CHALLENGE_MATCH;
        }
        MatchItem[] breakthroughMatch = matchRoot.BreakthroughMatch;
        if (breakthroughMatch != null && breakthroughMatch.Any(delegate(Config.Match.MatchItem t) { return t.ID == sceneId; }))
        {
            return ROOM_TYPE.BREAKTHROUGH_MATCH;
        }
        MatchItem[] speedMatch = matchRoot.SpeedMatch;
        if (speedMatch != null && speedMatch.Any(delegate(Config.Match.MatchItem t) { return t.ID == sceneId; }))
        {
            return ROOM_TYPE.SPEED_MATCH;
        }

        FriendToPlaySceneinfo playScene = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetPlaySceneInfo(sceneId);
        if(playScene != null)
        {
            return ROOM_TYPE.FRIEND_ROOM;
        }

        NewSceneDetailItem newSceneItem = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetScene(sceneId);
        if (newSceneItem != null)
        {
            if (newSceneItem.FieldType == 4)
            {
                return ROOM_TYPE.FINE_FRIEND;
            }
        }
        return ROOM_TYPE.NORMAL;
    }
}
