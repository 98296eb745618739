/*
 * Shows a row of 13 level cards for levels 2 to 14. Cards before the current level are small with
 * the marker shown, the current card is full size and raised, and later cards are small and
 * greyed. InitWindowOnAwake builds the cards once. Each ShowWindow reads up to four arguments by
 * position, resets the cards and lays them out again. The arguments are parent transform, level,
 * LevelPanelType, and then either a bool for the matching tip or the Transform of a pass badge.
 */
using System;
using Config.Match;
using UnityEngine;
using ValviDor.Model;

namespace ValviDor.Match
{
    // 用于创建动效节点的临时数据
    public struct LevelCardData
    {
        public UISprite backGround;
        public UISprite firstNumSp;
        public UISprite secondNumSp;
        public LevelCard levelCard;
    }


    /// <summary>
    /// 淘汰赛
    /// </summary>
    public class LevelPanel : UIBaseWindow
	{
		private UISprite _giftIcon;
		private UISprite _hintWin;
		private UISprite _tipDots;

        //动画节点
        private GameObject _listCards;
        private Transform _breakthroughMatchPass;
        private Transform _parent;

        // 单局类型，等级
        private int _currentLevel = 0;
		private int _dots = 0;
        /// <summary>
        /// This field is static, so its value is shared by all instances and kept between shows; a
        /// show without a type argument reuses the last type.
        /// </summary>
        public static LevelPanelType _currentType;
	    private UILabel _awardLable;
        
	    private PlaySceneData _psd;

	    /// <summary>
	    /// These are the widths used to space small and large cards along x.
	    /// </summary>
	    private readonly float _smallCardWeight = 72f;
	    private readonly float _BigCardWeight = 112f;
        private readonly Color _afterBigCardBGColor = new Color(0.7f,0.7f,0.7f);
        /// <summary>
        /// Index i stands for level i + 2, so 13 entries cover levels 2 to 14.
        /// </summary>
        private LevelCardData[] _levelCardData = new LevelCardData[13];

	    private bool _showMatchTips = false;

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            windowID = WindowID.WindowID_LevelCardsPanel;
            //下方提示元素
			_giftIcon = transform.FindChild("giftIcon").GetComponent<UISprite>();
			_hintWin = transform.FindChild("giftIcon/hintText").GetComponent<UISprite>();
			_tipDots = transform.Find("giftIcon/Text/Sprite").GetComponent<UISprite>();

            //上方级数卡牌列表要插到的节点
            _listCards = transform.FindChild("listCards").gameObject;

            //大宝箱Text
		    _awardLable = transform.Find("giftIcon/AwardLable").GetComponent<UILabel>();

            // 初始化动画元素
            GameObject levelCardObject = GameManager.GetResManager().LoadResource("Prefabs/Match/levelcards") as GameObject;
            
            // Card i gets the name levelcards{i}.
            for (int i = 0; i < 13; i++)
            {
                //加载卡牌Prefab
                GameObject go = NGUITools.AddChild(_listCards, levelCardObject);

                //给卡牌添加属性
                go.name = string.Format("levelcards{0}", i);
                _levelCardData[i] = new LevelCardData();
                _levelCardData[i].backGround = go.GetComponent<UISprite>();
                _levelCardData[i].firstNumSp = go.transform.FindChild("firstNum").GetComponent<UISprite>();
                _levelCardData[i].secondNumSp = go.transform.FindChild("secondNum").GetComponent<UISprite>();
                // The LevelCard component is added here at runtime.
                _levelCardData[i].levelCard = go.AddComponent<LevelCard>();
            }

            //配置表初始化大宝箱Text
            Config.Match.Root configMatch = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            // The chest text comes from the match config for LocalStorage.SceneId; when it is
            // missing or empty the prefab's text is kept.
            MatchItem matchitem = configMatch.GetMatch(LocalStorage.SceneId);
            if (matchitem != null && matchitem.TreasureBoxText != null && !string.IsNullOrEmpty(matchitem.TreasureBoxText.text))
            {
                _awardLable.text = matchitem.TreasureBoxText.text;
            }

            // The cards start with their container hidden.
            ResetCardsPosition();
        }
		
		public override void InitWindowData() 
		{
			windowData.AniType = UIWindowAnimationType.None;
            windowData.ColliderMode = UIWindowColliderMode.None;
		}

        public override void ShowWindow(params object[] data)
        {
            Logger.Log("[LevelPanel] ShowWindow");
            base.ShowWindow(data);

            _showMatchTips = true;

            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
			    {
                    int idx = i;

                    // Arguments are handled by position; anything past index 3 is ignored, and a
                    // null entry leaves the earlier value in place.
                    switch (idx)
                    {
                        case 0:
                            //第一个参数不为null时（卡牌位置）挂在该节点下
                            if (data[0] != null)
                            {
                                _parent = data[0] as Transform;
                                transform.SetParent(_parent);
                                //卡牌节点缩放和位置设置
                                transform.localPosition = Vector3.zero;
                                transform.localScale = Vector3.one;
                            }
                            break;
                        case 1:
                            //设置当前级数(为1时视为14)
                            if (data[1] != null)
                            {
                                // The unboxing cast needs a boxed int.
                                _currentLevel = (int)data[1];
                                if (_currentLevel == 1)
                                {
                                    _currentLevel = 14;
                                }
                            }
                            break;
                        case 2:
                            //设置类型
                            if (data[2] != null)
                            {
                                _currentType = (LevelPanelType) data[2];
                            }
                            break;
                        case 3:
                            //匹配ing 的tips显示
                            if(_currentType == LevelPanelType.Wait_For_Find_Player)
                            {
                                _showMatchTips = (bool)data[3];
                            }
                            else
                            {
                                if(data[3] != null)
                                {
                                    // When no badge is passed, the badge from an earlier show is
                                    // kept.
                                    _breakthroughMatchPass = data[3] as Transform;
                                }
                            }
                            break;
                    }
			    }
            }
            InitUI();
            ChangeCardsPosition(_currentLevel);
        }
	    private void InitUI()
	    {
            //初始化动效文字区域
		    _dots = 0;
            // Any running SetTipDot invocation is cancelled and the dot counter goes back to 0.
            if (IsInvoking("SetTipDot"))
            {
                CancelInvoke("SetTipDot");
            }
            // The gift icon is hidden by default, and only the waiting type shows it again.
            _giftIcon.gameObject.SetActive(false);
            
            switch (_currentType)
            {
                case LevelPanelType.Wait_For_Find_Player:
                    _giftIcon.gameObject.SetActive(true);
                    _tipDots.transform.parent.gameObject.SetActive(false);
                    break;
                case LevelPanelType.Victory:
                case LevelPanelType.Share:
                    if(_breakthroughMatchPass != null)
                    {
                        _breakthroughMatchPass.gameObject.SetActive(false);
                    }
                    break;
                case LevelPanelType.Fail:
                    break;
            }
        }

        //改变级数卡牌位置
        private void ChangeCardsPosition(int level)
        {
            ResetCardsPosition();

            Logger.Log("[ChangeCardsPosition] level = " +level);
	        // The level is clamped to 2 to 14, so tmplevel is the current card's index from 0 to
	        // 12.
	        level = level >= 2 ? level : 2;
	        level = level <= 14 ? level : 14;

            int tmplevel = level - 2;
            for (int i = 0; i < _levelCardData.Length; i++)
            {
                float xPos = 0f;
                if (i < tmplevel)
                {
                    // Worked example for level 5: tmplevel = 3, so cards 0, 1 and 2 sit at x = 0,
                    // 72 and 144.
                    xPos = i*_smallCardWeight;
                    _levelCardData[i].backGround.transform.localPosition = new Vector3(xPos, 0, 0);  
                    _levelCardData[i].levelCard.SmallCardsChange(true);
                }
                else if(i == tmplevel)
                {
                    // The current card sits half a small width plus half a large width past the
                    // card before it. For level 5 that is 144 + 92 = 236; for level 2 it is -72 +
                    // 92 = 20. It is also raised to y = 23.
                    xPos = _smallCardWeight*(tmplevel - 1) + (_smallCardWeight + _BigCardWeight)/2f;
                    _levelCardData[i].backGround.transform.localPosition = new Vector3(xPos, 23, 0);   
                    _levelCardData[i].levelCard.BigCardChange();
                    if(_breakthroughMatchPass != null)
                    {
                        _breakthroughMatchPass.gameObject.SetActive(true);
                        UISprite gold_bg = _breakthroughMatchPass.GetComponent<UISprite>();

                        // The badge is anchored to the current card with fixed offsets. The left
                        // and right edges are measured from the card's left edge (relative 0), at
                        // -49 and +91. The bottom and top are measured from its top edge (relative
                        // 1), at -22 and +60.
                        gold_bg.SetAnchor(_levelCardData[i].backGround.gameObject);
                        gold_bg.leftAnchor.relative = 0;
                        gold_bg.leftAnchor.absolute = -49;
                        gold_bg.rightAnchor.relative = 0;
                        gold_bg.rightAnchor.absolute = 91;
                        gold_bg.bottomAnchor.relative = 1;
                        gold_bg.bottomAnchor.absolute = - 22;
                        gold_bg.topAnchor.relative = 1;
                        gold_bg.topAnchor.absolute = 60;
                    }
                }
                else if(i > tmplevel)
                {
                    _levelCardData[i].backGround.color = _afterBigCardBGColor;
                    _levelCardData[i].firstNumSp.color = _afterBigCardBGColor;
                    _levelCardData[i].secondNumSp.color = _afterBigCardBGColor;
                    if ((i - tmplevel) == 1)
                    {
                        // The card right after the current one sits at the current x + 92 - 1: for
                        // level 5, 236 + 92 - 1 = 327.
                        xPos = (_smallCardWeight + _BigCardWeight)/2f +
                               _levelCardData[tmplevel].backGround.transform.localPosition.x -1f;
                        _levelCardData[i].backGround.transform.localPosition = new Vector3(xPos,0f,0f);   
                    }
                    else
                    {
                        // Later cards step by 72 from card tmplevel + 1, which was placed earlier
                        // in this same loop: for level 5, card 5 sits at 327 + 72 = 399.
                        xPos = _levelCardData[tmplevel + 1].backGround.transform.localPosition.x +
                           (i - tmplevel - 1)*_smallCardWeight;  
                      _levelCardData[i].backGround.transform.localPosition = new Vector3(xPos, 0, 0);      
                    }
                    _levelCardData[i].levelCard.SmallCardsChange(false);
                }
                // The background sprite is on the card's root object, so its parent is the
                // listCards container; this line shows the whole row.
                _levelCardData[i].backGround.transform.parent.gameObject.SetActive(true);
            }
        }

        //重置卡牌位置，显示状态
        private void ResetCardsPosition()
        {
            for (int i = 0; i < _levelCardData.Length; i++)
            {   
                // This puts back the number, the small scale and the hidden marker, and it hides
                // the listCards container.
                _levelCardData[i].levelCard.InitCards(i + 2);
                _levelCardData[i].backGround.color = Color.white;
                _levelCardData[i].firstNumSp.color = Color.white;
                _levelCardData[i].secondNumSp.color = Color.white;
                _levelCardData[i].backGround.transform.parent.gameObject.SetActive(false);
            }
        }

        private void SetTipDot()
        {
            // The sprite name cycles through "0", "1", "2", "3" and back to "0".
            _tipDots.spriteName = _dots.ToString();
		    _dots++;
            _dots %= 4;
        }

        public override void HideWindow(System.Action action = null)
        {
            Logger.Log("[LevelPanel] HideWindow");
	        base.HideWindow(action);
            // Any pending SetTipDot invocation is cancelled after the base hide.
            if (IsInvoking("SetTipDot"))
            {
                CancelInvoke("SetTipDot");
            }
        }

        private void OnApplicationPause(bool isPause)
        {
            // When the app is paused, the dot invocation is cancelled.
            if (isPause)
            {
                if (IsInvoking("SetTipDot"))
                {
                    CancelInvoke("SetTipDot");
                }
            }
        }
    }
}
