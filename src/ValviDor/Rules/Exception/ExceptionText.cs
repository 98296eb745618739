/*
 * Fixed message strings, one for each kind of bad argument: a point or shape out of range, cards
 * of more than one shape, or an empty card list.
 */
namespace ValviDor.Rules.Exception
{
    /// <summary>
    /// Messages of the exceptions the rules throw.
    /// </summary>
    public static class ExceptionText
    {
        public const string ARGUMENT_POINT_OUT_OF_RANGE = "Point out of range";
        public const string ARGUMENT_SHAPE_OUT_OF_RANGE = "Shape out of range";
        public const string ARGUMENT_MULTI_SHAPE_CARDS = "Cards of more than one shape";
        public const string ARGUMENT_CARD_LIST_EMPTY = "Card list is empty";
    }
}
