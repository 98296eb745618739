/*
 * Holds a parsed update configuration: the version lists and thresholds that decide forced or
 * optional updates, notice texts and titles, the full package URL and per-version patches. The
 * constructor creates empty lists, so a fresh instance can be iterated without null checks.
 */
using System.Collections.Generic;

public class UpdateCfg
{
    public string compelledUpdateThreshold;

    public string alternativeUpdateThreshold;

    public List<string> alternativeUpdateList;

    public List<string> compelledUpdateList;

    public string cUpdateTips;

    public string cUpdateFromYYB;

    public string aUpdateTips;

    public string cUpdateTitle;

    public string aUpdateTitle;

    public List<PatchConfig> patches;

    public string apkURL;

    public UpdateCfg()
    {
        alternativeUpdateList = new List<string>();
        compelledUpdateList = new List<string>();
        patches = new List<PatchConfig>();
    }
}
