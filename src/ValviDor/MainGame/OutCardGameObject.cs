/*
 * Draws one played card on screen from an UpCard model and keeps its button look in step with that
 * model. Awake finds the child sprites first, so DrawCard must run after Awake. DrawCard copies
 * the model's fields into Card and sets the position, depth and number, suit or joker sprites.
 * Update then calls UpdateCard every frame, which maps Disabled and bHover to the button state.
 * Once the card's number reads 0, UpdateCard hands the object back to SJPoolManager.
 */
using UnityEngine;
using System.Text;

namespace ValviDor.MainGame
{
    public class OutCardGameObject : MonoBehaviour
    {
		public static int cardWidth = 76;
		public static int cardHeight = 99;
        /// <summary>
        /// Base depth for drawn cards. DrawCard sets the depth to changeX - changeY + startDepth,
        /// so a card at x=100, y=20 gets depth 5080 for its background and 5081 for its child
        /// sprites.
        /// </summary>
        public const int startDepth = 5000;
        /// <summary>
        /// DrawCard writes into this object field by field and does not replace it, so Card must
        /// already be assigned before DrawCard runs.
        /// </summary>
        public ValviDor.Model.UpCard Card;

        [HideInInspector]
        public UISprite selfSprite;
        //牌点
        [HideInInspector]
        public UISprite Number;
        //花色
        [HideInInspector]
        public UISprite Shape;
        [HideInInspector]
        public UISprite Joker;

        [HideInInspector]
        public UISprite Zhu;

        public Vector3 Position
        {
            get
            {
                return new Vector3(Card.changeX, Card.changeY, 0);
            }
        }
        private UIButtonColor cardBtn;

        /// <summary>
        /// Both builders are cleared and reused on each DrawCard call to build sprite names.
        /// </summary>
        StringBuilder shapeSb = new StringBuilder();
        StringBuilder _numSb = new StringBuilder();
        int _depth;
        string xiaowang = "小王";
        string dawang = "大王";
        /// <summary>
        /// Indexed by m_Shape. Entry 0 is empty and is used by jokers. A shape outside 0 to 4 would
        /// throw when indexed in DrawCard.
        /// </summary>
        string[] shapeStrArray = {string.Empty, "黑桃", "红桃", "梅花", "方块"};
        Vector3 localScale = new Vector3(1, 1, 1);

        void Awake()
        {
            findSprite();
        }

        void Start()
        {
        }

        void Update()
        {
            UpdateCard();
        }

        /// <summary>
        /// Needs child objects named Number, Shape, Joker and Zhu. If one is missing, Find returns
        /// null and the chained GetComponent throws. All four sprites start hidden until DrawCard
        /// chooses which ones to show.
        /// </summary>
        void findSprite()
        {
            selfSprite = gameObject.GetComponent<UISprite>();
            Number = transform.Find("Number").gameObject.GetComponent<UISprite>();
            Shape = transform.Find("Shape").gameObject.GetComponent<UISprite>();
            Joker = transform.Find("Joker").gameObject.GetComponent<UISprite>();
            Zhu = transform.Find("Zhu").gameObject.GetComponent<UISprite>();
            Zhu.enabled = Joker.enabled = Shape.enabled = Number.enabled = false;
            cardBtn = gameObject.GetComponent<UIButtonColor>();
        }

        /// <summary>
        /// 根据传入的数据，进行牌面绘制
        /// </summary>
        public void DrawCard(ValviDor.Model.UpCard card)
        {
            // A card with both number and shape at 0 counts as empty, so the previous drawing
            // stays unchanged.
            if (card.m_Number == 0 && card.m_Shape == 0)
                return;
            Card.changeX = card.changeX;
            Card.changeY = card.changeY;
            Card.bSelect = card.bSelect;
            Card.isBackCard = card.isBackCard;
            Card.isFocused = card.isFocused;
            Card.m_Kind = card.m_Kind;
            Card.m_Level = card.m_Level;
            Card.m_Shape = card.m_Shape;
            Card.m_Number = card.m_Number;
            Card.isTheLastOfOneKind = card.isTheLastOfOneKind;
            _depth = card.changeX - card.changeY + startDepth;

            selfSprite.depth = _depth;
            int shape = Card.m_Shape;
            int num = Card.m_Number;
            shapeSb.Remove(0, shapeSb.Length);
            shapeSb.Append(shapeStrArray[shape]);
            gameObject.transform.localPosition = Position;
            gameObject.transform.localScale = localScale;
            // Raising the depth by one keeps every overlay sprite drawn above this card's
            // background.
            _depth++;
            Number.depth = Shape.depth = Joker.depth = Zhu.depth = _depth;
            if (shape > 0)
            {
                _numSb.Remove(0, _numSb.Length);
                _numSb.Append(num);
                // Shapes 1 and 3 use the bare number as the sprite name, for example "10". Shapes
                // 2 and 4 add a suffix, giving "10-".
                if (shape == 1 || shape == 3)//黑色
                {
                    _numSb.Append(string.Empty);
                }
                else
                {
                    _numSb.Append("-");
                }

                Number.spriteName = _numSb.ToString();
                Shape.spriteName = shapeSb.ToString();
                Shape.enabled = Number.enabled = true;
                Joker.enabled = false;
            }
            else
            {
                // Shape 0 means a joker. Number 14 picks the xiaowang sprite and any other number
                // picks dawang.
                Joker.spriteName = num == 14 ? xiaowang : dawang;
                Shape.enabled = Number.enabled = false;
                Joker.enabled = true;
            }
            // The Zhu marker appears only on kind-0 cards that have a suit, so jokers never show
            // it.
            if (Card.m_Kind == 0 && Card.m_Shape != 0)
            {
                Zhu.enabled = true;
            }
            else
            {
                Zhu.enabled = false;
            }
        }

        public void UpdateCard()
        {
            // Disabled takes priority, so a disabled card never shows the hover state.
            if (Card.Disabled)
            {
                cardBtn.state = UIButtonColor.State.Disabled;
            }
            else
            {
                cardBtn.state = Card.bHover ? UIButtonColor.State.Hover : UIButtonColor.State.Normal;
            }
			// This runs every frame, so a card whose number becomes 0 is passed to RemoveOutCard
			// on the next Update.
			if(Card.m_Number == 0)
			SJPoolManager.Instance.RemoveOutCard(gameObject);
        }
    }
}
