using UnityEngine;

namespace ValviDor.Match
{
    struct LevelCardData
    {
        public UISprite backGround;
        public UISprite firstNumSp;
        public UISprite secondNumSp;

        public LevelCard levelCard;
    }

    public enum LevelPanelType
    {
        /// <summary>
        /// None comes first, so it is the default value of a fresh field.
        /// </summary>
        None,
        Wait_For_Find_Player,
        Fail,
        Victory,
        Share
    }
}
