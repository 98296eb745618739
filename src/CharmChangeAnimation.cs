/*
 * Shows a charm-change label that fades and rises 20 units into place. One second later it
 * re-enables its tweens and, only for the local player, shows a mask at the same spot. Close
 * destroys the whole object.
 */
using UnityEngine;

public class CharmChangeAnimation : MonoBehaviour
{
    public Transform animationTra, mask;

    private bool isLocalPlayer = false;

    public void Initialize(bool isLocalPlayer,Vector3 targetPosition,int charmDelta)
    {
        animationTra.GetComponent<UISprite>().alpha = 0;
        animationTra.Find("Charm Delta").GetComponent<UILabel>().text = Helper.GetDeltaString(charmDelta);
        TweenPosition position = animationTra.GetComponent<TweenPosition>();
        // The label starts 20 units below the target so it moves upward; for example, a target of
        // (0,100) tweens from (0,80).
        position.from = targetPosition - new Vector3(0f,20f);
        position.to = targetPosition;

        TweenAlpha alpha = animationTra.GetComponent<TweenAlpha>();
        TweenPosition pos = animationTra.GetComponent<TweenPosition>();
        alpha.enabled = true;
        pos.enabled = true;
        alpha.ResetToBeginning();
        pos.ResetToBeginning();
        alpha.PlayForward();
        pos.PlayForward();
        // StartAnimation reads isLocalPlayer, which is assigned below, but the one-second delay
        // means the value is already set when it runs.
        Invoke("StartAnimation",1f);
        mask.localPosition = targetPosition;

        this.isLocalPlayer = isLocalPlayer;
    }

    public void StartAnimation()
    {
        animationTra.GetComponent<TweenAlpha>().enabled = true;
        animationTra.GetComponent<TweenPosition>().enabled = true;

        if(isLocalPlayer)
            mask.gameObject.SetActive(true);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
