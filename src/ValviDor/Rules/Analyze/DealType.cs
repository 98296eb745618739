namespace ValviDor.Rules.Analyze
{
    /// <summary>
    /// What one play is.
    /// </summary>
    public enum DealType
    {
        /// <summary>No card.</summary>
        EMPTY,
        /// <summary>One card other than a big joker.</summary>
        SINGLE,
        /// <summary>One big joker.</summary>
        BIG_JOKER,
        /// <summary>One pair or one tractor.</summary>
        TUOLAJI,
        tractor = TUOLAJI,
        /// <summary>The tractor of both small jokers and both big jokers.</summary>
        TIANGOU,
        /// <summary>Two pairs of one shape that make no tractor.</summary>
        ShuangDui,
        /// <summary>Any other play of one shape: a throw.</summary>
        ST_BOMB_1,
        /// <summary>Cards of more than one shape.</summary>
        ST_BOMB_MANY,
        /// <summary>A follow that neither follows the lead's shape and patterns nor trumps them.</summary>
        phz_false
    }
}
