/*
 * Mirrors a button's color state onto a child label, the label's effect color and a child sprite.
 * Awake reads the starting colors from the label and sprite, takes the tween duration from a
 * UIButton on the same object, and applies the preset effect colors for EffectColors.MainType.
 * UpdateColor then tweens the label and sprite toward the color for the state and sets the effect
 * color at once. It also swaps the sprite name between its normal and disabled names.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Button Child")]
public class UIButtonChild : MonoBehaviour
{
    /// <summary>
    /// Target colors for the Hover, Pressed and Disabled states, shared by the label tween and the
    /// sprite tween; the Normal state instead returns each to the color read in Awake.
    /// </summary>
    [Serializable]
    public class WordColor
    {
        public Color Hover = new Color32(210, 210, 210, 255);
        public Color Pressed = new Color32(179, 179, 179, 255);
        public Color Disabled = Color.white;
    }

    public enum ColorType
    {
        None,
        Blue,
        Yellow,
        Green,
        LightYellow,
        Grey
    }

    /// <summary>
    /// Only MainType is serialized, so the four colors start from these initializers rather than
    /// inspector values and are then overwritten by Awake and SetLabelEffectColor.
    /// </summary>
    [Serializable]
    public class LabelEffectColor
    {
        public ColorType MainType;//default color type

        [NonSerialized]
        public Color Normal = Color.white;
        [NonSerialized]
        public Color Hover = new Color32(174, 64, 0, 255);
        [NonSerialized]
        public Color Pressed = new Color32(135, 54, 0, 255);
        [NonSerialized]
        public Color Disabled = new Color32(86, 86, 86, 255);
    }

    [Serializable]
    public class SpriteName
    {
        public string Normal;
        public string Disabled;
    }

    public GameObject TargetLabel;
    public WordColor MainColors;
    public LabelEffectColor EffectColors;

    public UISprite TargetSprite;
    public SpriteName Sprites;
    private UIButton _btn;//button component on this object for UIButton color refreshing
    private UILabel _effectLabel;//effectLabel on the TargetLabel object
    /// <summary>
    /// Colors read once in Awake that the Normal state goes back to; _defaultEffectColor is later
    /// replaced by SetLabelEffectColor.
    /// </summary>
    private Color _defaultLabelColor, _defaultSpriteColor, _defaultEffectColor;
    private Color _fromEffect, _toEffect;
    /// <summary>
    /// Tween length in seconds for the label and sprite, replaced by the UIButton's duration when
    /// one is on this object.
    /// </summary>
    private float _duration = 0.2f;
    private void Awake()
    {
        _btn = gameObject.GetComponent<UIButton>();
        if (_btn != null)
        {
            _duration = _btn.duration;//找到本对象的Button组件存储Duration时间
        }
        //try to find UILabel component
        if (TargetLabel != null)
        {
            _effectLabel = TargetLabel.GetComponent<UILabel>();
            _defaultLabelColor = _effectLabel.color;
            _defaultEffectColor = _effectLabel.effectColor;
            // The Normal effect color starts as the label's own; for ColorType.None the
            // SetLabelEffectColor call below leaves it so, while any preset type overwrites it.
            EffectColors.Normal = _defaultEffectColor;//normal effect color is the color specified on the Label inspector
        }
        if (TargetSprite != null)
        {
            _defaultSpriteColor = TargetSprite.color;
        }
        if (EffectColors != null)
        {
            SetLabelEffectColor(EffectColors.MainType);
        }
    }

    #region UIButtonColor State handler functions
    /// <summary>
    /// SendMessage from UIButtonColor.OnHover or UIButtonColor.OnPressed
    /// </summary>
    public void UpdateColor(UIButtonColor.State state, bool instant)
    {
        // The effect color is set directly without a tween, so only the label and sprite honor
        // instant.
        ChangeLabelColor(state, instant);
        ChangeEffectColor(state);
        ChangeChildSprite(state, instant);
    }
    /// <summary>
    /// handle color of UISprite along with normal and disabled sprite if any
    /// </summary>
    private void ChangeChildSprite(UIButtonColor.State state, bool instant)
    {
        if (TargetSprite != null)
        {
            // Disabled swaps to Sprites.Disabled and every other state to Sprites.Normal; an empty
            // name leaves the current sprite in place.
            switch (state)
            {
                case UIButtonColor.State.Disabled:
                    if (!string.IsNullOrEmpty(Sprites.Disabled))  //refresh Sprite display.
                        TargetSprite.spriteName = Sprites.Disabled;
                    break;
                default:
                    if (!string.IsNullOrEmpty(Sprites.Normal))    //refresh Sprite display.
                        TargetSprite.spriteName = Sprites.Normal;
                    break;
            }
            TweenColor tweenColor;
            switch (state)
            {
                case UIButtonColor.State.Hover:
                    tweenColor = TweenColor.Begin(TargetSprite.gameObject, _duration, MainColors.Hover);//Begin Sprite Tween
                    break;
                case UIButtonColor.State.Pressed:
                    tweenColor = TweenColor.Begin(TargetSprite.gameObject, _duration, MainColors.Pressed);
                    break;
                case UIButtonColor.State.Disabled:
                    tweenColor = TweenColor.Begin(TargetSprite.gameObject, _duration, MainColors.Disabled);
                    break;
                default://Normal State
                    tweenColor = TweenColor.Begin(TargetSprite.gameObject, _duration, _defaultSpriteColor);
                    break;
            }

            // For an instant change the tween jumps to its target color and is disabled, so the
            // color changes in the same frame with no animation.
            if (instant && tweenColor != null)
            {
                tweenColor.value = tweenColor.to;
                tweenColor.enabled = false;
            }
        }
    }
    /// <summary>
    /// handle label color
    /// </summary>
    private void ChangeLabelColor(UIButtonColor.State state, bool instant)
    {
        // Uses the same state-to-color mapping as the sprite tween, but runs on the TargetLabel
        // object itself.
        if (TargetLabel != null)
        {
            TweenColor tweenColor;
            switch (state)
            {
                case UIButtonColor.State.Hover:
                    tweenColor = TweenColor.Begin(TargetLabel, _duration, MainColors.Hover);//use TweenColor to handle color changing
                    break;
                case UIButtonColor.State.Pressed:
                    tweenColor = TweenColor.Begin(TargetLabel, _duration, MainColors.Pressed);
                    break;
                case UIButtonColor.State.Disabled:
                    tweenColor = TweenColor.Begin(TargetLabel, _duration, MainColors.Disabled);
                    break;
                default://Normal State
                    tweenColor = TweenColor.Begin(TargetLabel, _duration, _defaultLabelColor);
                    break;
            }
            if (instant && tweenColor != null)
            {
                tweenColor.value = tweenColor.to;
                tweenColor.enabled = false;
            }
        }
    }

    private void ChangeEffectColor(UIButtonColor.State state)
    {
        // Looks the label up again if Awake did not find it; a missing label, or one with no
        // effect style, leaves the effect color untouched.
        if (_effectLabel == null && TargetLabel != null)
        {
            _effectLabel = TargetLabel.GetComponent<UILabel>();
        }
        if (_effectLabel == null || _effectLabel.effectStyle == UILabel.Effect.None)
        {
            return;
        }
        _fromEffect = _effectLabel.effectColor;

        // With MainType None, Hover, Pressed and Normal all fall back to _defaultEffectColor, so
        // the effect does not change across those states; Disabled always uses
        // EffectColors.Disabled, which is grey (86,86,86) unless changed.
        switch (state)
        {
            case UIButtonColor.State.Hover:
                _toEffect = EffectColors.MainType == ColorType.None ? _defaultEffectColor : EffectColors.Hover;
                break;
            case UIButtonColor.State.Pressed:
                _toEffect = EffectColors.MainType == ColorType.None ? _defaultEffectColor : EffectColors.Pressed;
                break;
            case UIButtonColor.State.Disabled:
                _toEffect = EffectColors.Disabled;
                break;
            default:
                _toEffect = EffectColors.MainType == ColorType.None ? _defaultEffectColor : EffectColors.Normal;
                break;
        }
        _effectLabel.effectColor = _toEffect;
    }
    #endregion

    /// <summary>
    /// set default color value to EffectColors attributes according to parameter type
    /// </summary>
    /// <param name="type"></param>
    public void SetLabelEffectColor(ColorType type)
    {
        // Assigns the preset for the type. For example, Blue sets Normal to (0,109,172), Hover to
        // (0,91,144) and Pressed to (0,84,133), and the last line makes that Normal the new
        // default. LightYellow and Grey use one color for all three states, and None changes
        // nothing but the default.
        EffectColors.MainType = type;
        switch (EffectColors.MainType)
        {
            case ColorType.None:
                break;
            case ColorType.Blue:
                EffectColors.Normal = new Color32(0, 109, 172, 255);
                EffectColors.Hover = new Color32(0, 91, 144, 255);
                EffectColors.Pressed = new Color32(0, 84, 133, 255);
                break;
            case ColorType.Yellow:
                EffectColors.Normal = new Color32(204, 82, 0, 255);
                EffectColors.Hover = new Color32(174, 64, 0, 255);
                EffectColors.Pressed = new Color32(135, 54, 0, 255);
                break;
            case ColorType.Green:
                EffectColors.Normal = new Color32(0, 132, 25, 255);
                EffectColors.Hover = new Color32(0, 114, 22, 255);
                EffectColors.Pressed = new Color32(0, 105, 20, 255);
                break;
            case ColorType.LightYellow:
                EffectColors.Normal = new Color32(167, 113, 67, 255);
                EffectColors.Hover = new Color32(167, 113, 67, 255);
                EffectColors.Pressed = new Color32(167, 113, 67, 255);
                break;
            case ColorType.Grey:
                EffectColors.Normal = new Color32(86, 86, 86, 255);
                EffectColors.Hover = new Color32(86, 86, 86, 255);
                EffectColors.Pressed = new Color32(86, 86, 86, 255);
                break;
            default:
                break;
        }
        // For None this copies whatever Normal already holds, which after Awake is the label's
        // inspector effect color, or the previous preset's color if one was applied earlier.
        _defaultEffectColor = EffectColors.Normal;
    }
}
