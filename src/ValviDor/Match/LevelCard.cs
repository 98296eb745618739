/*
 * Controls one level card for LevelPanel. InitCards puts sprite "N{num}" on both number sprites,
 * shrinks the card to 0.65 and hides the "true" marker. BigCardChange returns the card to full
 * scale, and SmallCardsChange shows or hides the marker.
 */
using UnityEngine;

namespace ValviDor.Match
{
    public class LevelCard: MonoBehaviour
    {
        private UISprite _firstNum;
        private UISprite _secondNum;
        private UISprite _true;
        private void Awake()
        {
            // The child lookups run in Awake, so they finish before LevelPanel calls InitCards.
            _firstNum = transform.FindChild("firstNum").GetComponent<UISprite>();
            _secondNum = transform.FindChild("secondNum").GetComponent<UISprite>();
            _true = transform.FindChild("true").GetComponent<UISprite>();
        }

        public void BigCardChange()
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        public void SmallCardsChange(bool isShow)
        {
            _true.gameObject.SetActive(isShow);
        }

        public void InitCards(int num)
        {
            _firstNum.spriteName = string.Format("N{0}", num);
            _secondNum.spriteName = string.Format("N{0}", num);
            gameObject.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
            _true.gameObject.SetActive(false);
        }
    }

}
