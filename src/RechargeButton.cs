/*
 * Shows a mission button as an always-enabled recharge button with its own normal and pressed
 * sprites, after the base class has done its own showing.
 */
using UnityEngine;

public class RechargeButton : MissionCommonButton
{
    const string RechargeSpriteNormal  = "lijichongzhi";
    const string RechargeSpritePressed = "lijichongzhidianji";
    

    public RechargeButton()
    {

    }
    
    public override void Show()
    {
        base.Show();
        
        // Sets both the wrapper's flag and the underlying widget's flag.
        IsEnabled = true;
        Button.isEnabled = true;
        Button.normalSprite = RechargeSpriteNormal;
        Button.pressedSprite = RechargeSpritePressed;
    }
}
