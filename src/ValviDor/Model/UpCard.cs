using ValviDor.Rules.Interfaces;

namespace ValviDor.Model
{
    /// <summary>
    /// One card of a hand or a play as the table draws it: its face (m_Shape, m_Number, code
    /// shape &lt;&lt; 4 | number), its order (m_Level, m_Kind from CardDataLogic), its state and its
    /// place on screen.
    /// </summary>
    public class UpCard : IUpCard
    {
        /// <summary>
        /// Card spacing in a two-row hand, and the widest and narrowest spacing of a hand in one row.
        /// </summary>
        public const float MAX_MARGIN_H = 62f;
        public const float MAX_MARGIN_H_GAVE_CARD = 66f;
        public const float MIN_MARGIN_H = 30f;

        public byte m_Shape { get; set; }
        public byte m_Number { get; set; }
        public bool bSelect { get; set; }

        public byte m_Level;
        public byte m_Kind;
        public bool isTheLastOfOneKind;
        public bool bHover;
        public bool Disabled;
        public bool isBackCard;
        public bool isForce;
        public bool isFocused;
        public int index;
        public int id;
        public int changeX;
        public int changeY;
        public float offsetX;
        public float offsetV;

        public byte ToServerCardCode()
        {
            return (byte)(m_Shape << 4 | m_Number);
        }
    }
}
