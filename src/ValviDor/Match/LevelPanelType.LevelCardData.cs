using UnityEngine;

namespace ValviDor.Match
{
    /// <summary>
    /// A struct: copies share the sprite references, but assigning a field of a copy leaves the
    /// original unchanged.
    /// </summary>
    struct LevelCardData
    {
        public UISprite backGround;
        public UISprite firstNumSp;
        public UISprite secondNumSp;

        public LevelCard levelCard;
    }
}
