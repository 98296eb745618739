using System.Collections.Generic;

namespace SingleGame
{
    /// <summary>
    /// 洗牌：两副牌，每人25张，底牌8张
    /// </summary>
    public class ShuffleCards
    {
        private const int DeckNum = 2;
        private const int HandCardNum = 25;
        private const int BeneathCardNum = 8;

        /// <summary>
        /// Builds 2 × 54 = 108 cards: per deck four shapes with numbers 1 to 13, plus shape 0 with
        /// numbers 14 and 15.
        /// </summary>
        public static void Shuffle(out int[][] playerCards, out int[] beneathCards)
        {
            List<int> cards = new List<int>();
            for (int deck = 0; deck < DeckNum; deck++)
            {
                for (int shape = 1; shape <= 4; shape++)
                {
                    for (int number = 1; number <= 13; number++)
                    {
                        cards.Add(GameDataFunc.GetCardValueFromShapeAndNum((byte)shape, (byte)number));
                    }
                }
                cards.Add(GameDataFunc.GetCardValueFromShapeAndNum(0, 14));
                cards.Add(GameDataFunc.GetCardValueFromShapeAndNum(0, 15));
            }

            System.Random ran = new System.Random(System.Guid.NewGuid().GetHashCode());
            for (int i = cards.Count - 1; i > 0; i--)
            {
                // Fisher–Yates: j may equal i, so every order is equally likely.
                int j = ran.Next(i + 1);
                int temp = cards[i];
                cards[i] = cards[j];
                cards[j] = temp;
            }

            playerCards = new int[PlayerManager.MaxPlayerNum][];
            for (int i = 0; i < PlayerManager.MaxPlayerNum; i++)
            {
                playerCards[i] = cards.GetRange(i * HandCardNum, HandCardNum).ToArray();
            }
            // The bottom cards follow the hands. With 4 players, 4 × 25 + 8 = 108 uses every card.
            beneathCards = cards.GetRange(PlayerManager.MaxPlayerNum * HandCardNum, BeneathCardNum).ToArray();
        }
    }
}
