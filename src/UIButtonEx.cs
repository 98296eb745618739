/*
 * Extends a UI button so that, besides tinting the tween target per state, it recolors the label
 * on its first child. Start reads the normal sprite name, splits it on underscores and picks a
 * color scheme from the second part. UpdateColor then applies scheme-specific label colors for the
 * Normal, Pressed and Disabled states and leaves the label untouched on Hover. The scheme stays
 * normal when the name has no second part or when that part matches no scheme name.
 */
using UnityEngine;
public class UIButtonEx : UIButton
{
    private enum buttonLabelColor
    {
        normal,
        blue,
        green,
        yellow,
        grey,
        green1,
        grey1
    }
    /// <summary>
    /// Decided once in Start from the sprite name, then read by every label-coloring method.
    /// </summary>
    private buttonLabelColor labelColor = buttonLabelColor.normal;

    private string buttonSpriteName;
    /// <summary>
    /// Underscore-separated parts of the normal sprite name; only index 1 selects the scheme.
    /// </summary>
    private string[] sn;
    private UILabel buttonLabel;

    void Start()
    {
        // Hover tint becomes opaque white, so hovering does not darken the button.
        gameObject.GetComponent<UIButtonColor>().hover = new Color(1, 1, 1, 1);
        buttonSpriteName = gameObject.GetComponent<UIButton>().normalSprite;
        // For example, "btn_blue_big" splits into "btn", "blue" and "big"; sn[1] is "blue", which
        // selects the blue scheme.
        sn = buttonSpriteName.Split('_');
        // Must run after sn is filled, because ButtonSpriteColor reads it.
        ButtonSpriteColor();
    }
    /// <summary>
    /// 给按钮精灵设置文字颜色
    /// </summary>
    public void ButtonSpriteColor()
    {
        // Each case sets labelColor when the sprite name's second part matches that scheme;
        // normal reads nothing from the name.
        if (sn != null && sn.Length > 1)
        foreach (buttonLabelColor c in System.Enum.GetValues(typeof(buttonLabelColor)))
        switch (c)
        {
            case buttonLabelColor.normal:
                break;
            case buttonLabelColor.blue:
                if (sn[1] == "blue")
                {
                    labelColor = buttonLabelColor.blue;
                }
                break;
            case buttonLabelColor.green:
                if (sn[1] == "green")
                {
                    labelColor = buttonLabelColor.green;
                }
                break;
            case buttonLabelColor.yellow:
                if (sn[1] == "yellow")
                {
                    labelColor = buttonLabelColor.yellow;
                }
                break;
            case buttonLabelColor.grey:
                if (sn[1] == "grey")
                {
                    labelColor = buttonLabelColor.grey;
                }
                break;
            // Comparisons are exact string equality, so "green1" matches only this case and never
            // the green case.
            case buttonLabelColor.green1:
                if (sn[1] == "green1")
                {
                    labelColor = buttonLabelColor.green1;
                }
                break;
            case buttonLabelColor.grey1:
                if (sn[1] == "grey1")
                {
                    labelColor = buttonLabelColor.grey1;
                }
                break;

        }
    }
    /// <summary>
    /// Update the state based on the provided or existing button state.
    /// </summary>
    public override void UpdateColor(bool instant)
    {
        // Without a tween target nothing runs, so the label colors also stay as they were.
        if (tweenTarget != null)
        {
            TweenColor tc;

            // Every state tweens the target color; only Normal, Pressed and Disabled also recolor
            // the label, while Hover and any other state keep the label's last colors.
            switch (mState)
            {
                case State.Normal: tc = TweenColor.Begin(tweenTarget, duration, normal); NormalLabelColor(); break;
                case State.Hover: tc = TweenColor.Begin(tweenTarget, duration, hover); break;
                case State.Pressed: tc = TweenColor.Begin(tweenTarget, duration, pressed); PressedLabelColor(); break;
                case State.Disabled: tc = TweenColor.Begin(tweenTarget, duration, disabledColor); DisabledLabelColor(); break;
                default: tc = TweenColor.Begin(tweenTarget, duration, mDefaultColor); break;
            }

            // An instant update jumps the tween to its end value and disables it, so no fade
            // plays.
            if (instant && tc != null)
            {
                tc.value = tc.to;
                tc.enabled = false;
            }
        }
    }
    /// <summary>
    /// 设置文字禁用颜色
    /// </summary>
    void DisabledLabelColor()
    {
        // Every scheme maps to the same call, so a disabled label looks identical whatever the
        // sprite name.
        switch (labelColor)
        {
            case buttonLabelColor.normal:
                CommDisabledColor();
                break;
            case buttonLabelColor.blue:
                CommDisabledColor();
                break;
            case buttonLabelColor.green:
                CommDisabledColor();
                break;
            case buttonLabelColor.yellow:
                CommDisabledColor();
                break;
            case buttonLabelColor.grey:
                CommDisabledColor();
                break;
            case buttonLabelColor.green1:
                CommDisabledColor();
                break;
            case buttonLabelColor.grey1:
                CommDisabledColor();
                break;
        }
    }
    /// <summary>
    /// //禁用颜色
    /// </summary>
    void CommDisabledColor()
    {
        // Disabled text is white with an effect color of about 86/255 grey in each channel.
        if (transform.GetChild(0) != null)
        {
            transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1);
            transform.GetChild(0).GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// 设置文字正常颜色
    /// </summary>
    void NormalLabelColor()
    {
        // Checks that the first child carries a UILabel before recoloring it.
        if (transform.GetChild(0).GetComponent<UILabel>() != null)
        {
            switch (labelColor)
            {
                // The normal scheme sets only the text color, so the effect color left by an
                // earlier Pressed or Disabled state stays in place.
                case buttonLabelColor.normal:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                    break;
                case buttonLabelColor.blue:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(0f, 0.42745098f, 0.6745098f, 1);
                    break;
                case buttonLabelColor.green:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(0f, 0.5176471f, 0.1764706f, 1);
                    break;
                case buttonLabelColor.yellow:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(0.8156863f, 0.16470589f, 0, 1);
                    break;
                // Both grey schemes use light grey (200/255) text instead of white.
                case buttonLabelColor.grey:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1);
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(96f / 255f, 96f / 255f, 96f / 255f, 1);
                    break;
                case buttonLabelColor.green1:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(43f / 255f, 129f / 255f, 23f / 255f, 1);
                    break;
                case buttonLabelColor.grey1:
                    transform.GetChild(0).GetComponent<UILabel>().color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1);
                    // Here the effect color's alpha is 86/255 rather than 1, so this effect is
                    // drawn partly transparent.
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(86f / 255f, 86f / 255f, 86f / 255f, 86f / 255f);
                    break;
            }
        }
    }
    /// <summary>
    /// 设置文字按下颜色
    /// </summary>
    void PressedLabelColor()
    {
        if (transform.GetChild(0).GetComponent<UILabel>() != null)
        {
            // Pressed text turns light grey for every scheme before the scheme picks the effect
            // color.
            transform.GetChild(0).GetComponent<UILabel>().color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1);
            switch (labelColor)
            {
                // The normal scheme keeps whatever effect color the label already has.
                case buttonLabelColor.normal: break;
                case buttonLabelColor.blue:
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(0, (float)86 / 255, (float)138 / 255, 1);
                    break;
                case buttonLabelColor.green:
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(4.0f / 255, 106.0f / 255, (float)17 / 255, 1);
                    break;
                case buttonLabelColor.yellow:
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color((float)159 / 255, (float)66 / 255, 1.0f / 255, 1);
                    break;
                case buttonLabelColor.grey:
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(((float)69 / 255), ((float)69 / 255), 69f / 255, 1);
                    break;
                // green1 and grey1 reuse the pressed effect colors of green and grey.
                case buttonLabelColor.green1:
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(4.0f / 255, 106.0f / 255, (float)17 / 255, 1);
                    break;
                case buttonLabelColor.grey1:
                    transform.GetChild(0).GetComponent<UILabel>().effectColor = new Color(((float)69 / 255), ((float)69 / 255), 69f / 255, 1);
                    break;
            }
        }
    }
}
