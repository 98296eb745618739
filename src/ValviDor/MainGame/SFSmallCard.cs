/*
 * Renders one small playing card from an UpCard. On Awake it finds the Number, Shape and Joker
 * child sprites and hides them. Each DrawCard call copies the card's fields into Card one by one,
 * then shows either the number and suit sprites or the single joker sprite.
 */
using System.Text;
using ValviDor.Model;
using UnityEngine;

namespace ValviDor.MainGame
{
	public class SFSmallCard : MonoBehaviour
	{
		public UpCard Card;

		[HideInInspector]
		public UISprite selfSprite;

		[HideInInspector]
		public UISprite Number;

		[HideInInspector]
		public UISprite Shape;

		[HideInInspector]
		public UISprite Joker;

		/// <summary>
		/// Both builders are reused across draws and cleared before each use.
		/// </summary>
		private StringBuilder shapeSb = new StringBuilder();

		private StringBuilder _numSb = new StringBuilder();

		private string xiaowang = "joker1";

		private string dawang = "joker2";

		/// <summary>
		/// Indexed by m_Shape, so the shape must be 0 to 4; index 0 is the joker case and maps to
		/// an empty name.
		/// </summary>
		private string[] shapeStrArray = new string[]
		{
			string.Empty,
			"黑桃",
			"红桃",
			"梅花",
			"方块"
		};

		private Vector3 localScale = new Vector3(1f, 1f, 1f);

		private void Awake()
		{
			this.findSprite();
		}

		private void Start()
		{
		}

		private void findSprite()
		{
			// All three child parts start disabled, so until DrawCard runs only the card's own
			// sprite shows.
			this.selfSprite = base.gameObject.GetComponent<UISprite>();
			this.Number = base.transform.Find("Number").gameObject.GetComponent<UISprite>();
			this.Shape = base.transform.Find("Shape").gameObject.GetComponent<UISprite>();
			this.Joker = base.transform.Find("Joker").gameObject.GetComponent<UISprite>();
			UIWidget numberSprite = this.Number;
			bool flag = false;
			this.Joker.enabled = flag;
			this.Shape.enabled = flag;
			numberSprite.enabled = flag;
		}

		public void DrawCard(UpCard card)
		{
			this.Card.changeX = card.changeX;
			this.Card.changeY = card.changeY;
			this.Card.bSelect = card.bSelect;
			this.Card.isBackCard = card.isBackCard;
			this.Card.isFocused = card.isFocused;
			this.Card.m_Kind = card.m_Kind;
			this.Card.m_Level = card.m_Level;
			this.Card.m_Shape = card.m_Shape;
			this.Card.m_Number = card.m_Number;
			int shape = this.Card.m_Shape;
			int number = this.Card.m_Number;
			this.shapeSb.Remove(0, this.shapeSb.Length);
			this.shapeSb.Append(this.shapeStrArray[shape]);
			// Any positive shape draws a suit card; shape 0 is treated as a joker.
			if (shape > 0)
			{
				this._numSb.Remove(0, this._numSb.Length);
				this._numSb.Append(number);
				// Shapes 1 and 3 use the bare number sprite, and shapes 2 and 4 use one with a '-'
				// suffix: shape 2 with number 5 gives sprite 5-.
				this._numSb.Append((shape == 1 || shape == 3) ? string.Empty : "-");
				this.Number.spriteName = this._numSb.ToString();
				this.Shape.spriteName = this.shapeSb.ToString();
				UIWidget numberSprite = this.Number;
				bool flag = true;
				this.Shape.enabled = flag;
				numberSprite.enabled = flag;
				this.Joker.enabled = false;
			}
			else
			{
				// Number 14 selects joker1, and any other joker number selects joker2.
				this.Joker.spriteName = ((number == 14) ? this.xiaowang : this.dawang);
				UIWidget numberSprite = this.Number;
				bool flag = false;
				this.Shape.enabled = flag;
				numberSprite.enabled = flag;
				this.Joker.enabled = true;
			}
		}
	}
}
