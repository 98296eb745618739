/*
 * Plays one flying gift effect between two avatar positions and then removes itself. Initialize
 * loads the gift atlas from Resources, shows the first frame, and resets and starts the position,
 * scale and alpha tweens. The frame animation starts only when EnableSpriteAnimation is called.
 * Update destroys the object once the position tween has disabled itself and the frame animation
 * has stopped.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 表示一个礼物动画
/// </summary>
public class GiftAnimation : MonoBehaviour
{
    public TweenPosition positionAnimation;
    public UISpriteAnimation spriteAnimation;
    public TweenScale scaleAnimation;
    public TweenAlpha AlphaAnim;
    private UIAtlas animationAtlas;

    public void Initialize(Vector3 sourcePosition, Vector3 targetPosition, string animationName, string atlasName)
    {
        string sprite0Name = animationName + "0001";

        animationAtlas = Resources.Load("Atlas/gift/" + atlasName, typeof(UIAtlas)) as UIAtlas;
        // With no atlas the method returns before any tween is reset or enabled.
        if (animationAtlas == null)
        {
            Logger.Log(string.Format("找不到礼物的图集，名字 = {0}", atlasName));
            return;
        }
        UISprite sprite = GetComponent<UISprite>();
        Logger.Log("AtlasName:" + animationName);
        sprite.atlas = animationAtlas;
        sprite.spriteName = sprite0Name;
        sprite.MakePixelPerfect();
        AlphaAnim.ResetToBeginning();
        positionAnimation.ResetToBeginning();
        scaleAnimation.ResetToBeginning();
        positionAnimation.from = sourcePosition;
        positionAnimation.to = targetPosition;

        positionAnimation.enabled = true;

        // The prefix animationName + "00" matches the first frame name set above, so the sprite
        // animation cycles every atlas sprite that begins with it.
        spriteAnimation.namePrefix = animationName + "00";
        spriteAnimation.ResetToBeginning();

        scaleAnimation.enabled = true;
        AlphaAnim.enabled = true;
    }

    public void EnableSpriteAnimation()
    {
        // Reassigns the atlas kept by Initialize before playing the frames.
        GetComponent<UISprite>().atlas = animationAtlas;
        spriteAnimation.enabled = true;
    }

    public void Update()
    {
        // positionAnimation是最长的动画
        if (positionAnimation.enabled == false && spriteAnimation.isPlaying == false)
        {
            // Clears both atlas references before UnloadUnusedAssets so the loaded atlas is no
            // longer held by this object.
            GetComponent<UISprite>().atlas = null;
            animationAtlas = null;
            Resources.UnloadUnusedAssets();
            Destroy(gameObject);
        }
    }

    IEnumerator Reclaim()
    {
        DestroyObject(gameObject);
        yield break;
    }
}
