/*
 * Declares trigger, direction and enable or disable condition enums for animations and tweens.
 * Direction and DisableCondition use the same signs: -1 is reverse, 0 is neutral and 1 is forward.
 */
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        /// <summary>
        /// Implicit numbering gives EnableThenPlay 1 and IgnoreDisabledState 2.
        /// </summary>
        EnableThenPlay,
        IgnoreDisabledState,
    }
}
