using UnityEngine;
using ValviDor.Model;

namespace ValviDor.MainGame
{
    /// <summary>
    /// One card of the local hand. It shows the UpCard it is given (a selected card stands
    /// cardOffsetH higher; an emptied card hides it) and passes its touches up to the table's
    /// controller: onPressCard, OnDragOverCard and OnReleaseCard.
    /// </summary>
    public class UpCardGameObject : MonoBehaviour
    {
        public static int cardOffsetH = 30;
        public UpCard Card;

        [HideInInspector]
        public UISprite selfSprite;
        private UIButtonColor cardBtn;

        void Awake()
        {
            selfSprite = gameObject.GetComponent<UISprite>();
            cardBtn = gameObject.GetComponent<UIButtonColor>();
        }

        void Update()
        {
            if (Card == null)
                return;
            // An emptied card (the hand was replaced) goes back to the pool.
            if (Card.m_Number == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            transform.localPosition = new Vector3(Card.changeX + Card.offsetX, Card.changeY + Card.offsetV, 0);
            if (Card.Disabled)
            {
                cardBtn.state = UIButtonColor.State.Disabled;
            }
            else
            {
                cardBtn.state = Card.bHover ? UIButtonColor.State.Hover : UIButtonColor.State.Normal;
            }
        }

        /// <summary>
        /// Shows the card: its face, its place in the hand and its depth (a card further right draws
        /// on top).
        /// </summary>
        public void DrawCard(UpCard card)
        {
            Card = card;
            gameObject.name = "L_Card(Clone)" + card.index.ToString("00");
            selfSprite.spriteName = card.m_Shape + "_" + card.m_Number;
            selfSprite.depth = card.index * 2 + OutCardGameObject.startDepth;
            Update();
        }

        void OnPress(bool isPressed)
        {
            SendMessageUpwards(isPressed ? "onPressCard" : "OnReleaseCard", gameObject, SendMessageOptions.DontRequireReceiver);
        }

        void OnDragOver(GameObject draggedObject)
        {
            SendMessageUpwards("OnDragOverCard", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
