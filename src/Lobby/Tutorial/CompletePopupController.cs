/*
 * Shows the end-of-tutorial popup at most once, gated by LocalStorage.IsShowTutorialEnd. When the
 * flag is set, Start creates the popup through LeadingTutorial.Tail and subscribes DestroyMyself
 * to the popup's WithEvents.Destroy event, so this controller lives exactly as long as the popup.
 * When the flag is not set, or the component is missing, the controller destroys itself at once.
 */
using System;
using UnityEngine;

namespace Lobby.Tutorial
{
public sealed class CompletePopupController : MonoBehaviour
{
    const string LOGPREFIX = "Tutorial Complete, Popup: ";

    void Start()
    {
        if (LocalStorage.IsShowTutorialEnd)
        {
            Logger.Log(LOGPREFIX + "Should show.");
            // The flag is cleared before the popup is built, so a later failure in ShowPopup still
            // does not bring the popup back.
            LocalStorage.IsShowTutorialEnd = false;
            ShowPopup();
        }
        else
        {
            Logger.Log(LOGPREFIX + "Should NOT show.");
            OnEnd();
        }
    }

    void ShowPopup()
    {
        try
        {
            GameObject o;
            LeadingTutorial.Tail(out o);
            var e = o.GetComponent<WithEvents.Destroy>();
            // Without this component nothing would ever destroy the controller, so the popup is
            // removed and the failure path runs instead.
            if (e == null) 
            {
                UnityEngine.Object.Destroy(o);
                throw new InvalidOperationException("WithEvents.Destroy is absent!");
            }
            Logger.Log(LOGPREFIX + "Popup OK.");
            e.Event += DestroyMyself;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Log(LOGPREFIX + ex.Message);
            OnFailure();
        }
    }

    void OnFailure()
    {
        DestroyMyself();
    }

    void OnEnd()
    {
        DestroyMyself();
    }

    void DestroyMyself()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
}
