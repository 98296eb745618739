using UnityEngine;
using ValviDor.Model;

namespace ValviDor.MainGame
{
    /// <summary>
    /// A small card on the table (a declared trump card, the bottom cards, the last trick). It shows
    /// its Card at (changeX, changeY).
    /// </summary>
    public class SmallCardGameObject : MonoBehaviour
    {
        public static int cardWidth = 40;
        public UpCard Card;

        public void DrawCard(UpCard card)
        {
            Card = card;
            UISprite sprite = gameObject.GetComponent<UISprite>();
            sprite.spriteName = card.m_Shape + "_" + card.m_Number;
            sprite.depth = card.changeX - card.changeY + OutCardGameObject.startDepth;
            transform.localPosition = new Vector3(card.changeX, card.changeY, 0);
        }
    }
}
