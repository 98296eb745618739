using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Sets the label's line spacing so its printed lines fill Height, never going below
/// MinimumSpacing.
/// </summary>
public class LabelAutoSpacing : MonoBehaviour 
{
    [Range(1, 2000)]
    public int Height;

    [Range(0, 50)]
    public int MinimumSpacing;

    private UILabel Label;

    private void Awake()
    {
        Label = gameObject.GetComponent<UILabel>();
    }

    private void OnDestroy()
    {
        // Stops a pending adjustment so its callback does not run after destruction.
        StopAllCoroutines();
    }

    IEnumerator AdjustSpacingOnNextFrame(Action callback = null)
    {
        yield return new WaitForSeconds(0.1f);

        // Looked up again in case the label was added after Awake.
        if (Label == null)
        {
            Label = gameObject.GetComponent<UILabel>();
        }

        if (Label != null)
        {
            float total_height = Height;
            // Example: printed height 140, font 20, spacing 8 gives ceil(140 / 28) = 5 lines; with
            // Height 300 each line gets 60, so spacing becomes 40.
            int lines = (int)Math.Ceiling(Label.printedSize.y / (Label.fontSize + Label.spacingY));
            float line_height = total_height / lines;
            float line_spacing = line_height - Label.fontSize;

            if (lines > 0)
                Label.spacingY = (int)Math.Max(line_spacing, MinimumSpacing);
        }

        // Runs even when no label was found, so callers are always notified.
        if (callback != null) callback();
    }

    /// <summary>
    /// Adjust the spacings to acheive the desired height and notify the label to be updated.
    /// This method must be called after adding new text to the label.
    /// Note that the adjustment runs after a short delay (using Coroutine) because U3D UI components need time before calculating sizes of each components.
    /// </summary>
    public void AdjustSpacing(Action callback = null)
    {
        this.StartCoroutine(AdjustSpacingOnNextFrame(callback));
    }
}
