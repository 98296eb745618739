/*
 * Panel kinds numbered 0 to 4, so None is the default.
 */
using UnityEngine;

namespace ValviDor.Match
{
    public enum LevelPanelType
    {
        None,
        Wait_For_Find_Player,
        Fail,
        Victory,
        Share
    }
}
