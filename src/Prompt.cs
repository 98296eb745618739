/*
 * Shows short text prompts on the NGUI root from one prefab, in two modes. The first Show overload
 * keeps at most one box per screen position in a static dictionary, reuses it on later calls and
 * lets Update destroy it when its delay runs out. The second overload always spawns a new box and
 * drives a shared static countdown that Update rewrites once a second, then fades the box out
 * through FadeOut. OnApplicationPause stores the remaining countdown while the app is in the
 * background and subtracts the time spent away on return. EnsureInit loads the prefab and root
 * lazily, and each Show calls it before spawning anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Prompt : MonoBehaviour
{
    public enum PromptPosition
    {
        UP = 0,
        CENTER = 1,
        BOTTOM = 2,
    }

    /// <summary>
    /// Boxes from the first Show overload, keyed by position; an entry is removed when its box
    /// times out in Update or in OnApplicationPause, and ClearAll empties the whole dictionary.
    /// </summary>
    private static readonly Dictionary<PromptPosition, GameObject> PromptList = new Dictionary<PromptPosition, GameObject>();


    /// <summary>
    /// Countdown state is static, so only one countdown runs at a time; a later countdown Show
    /// retargets it to that call's new label and text.
    /// </summary>
    private static int waitTime = 0;
    private static UILabel waitTimeLable = null;
    private static string waitText = string.Empty;
    private static GameObject objPromptPrefab = null;
    private static GameObject objUIRoot = null;

    private PromptPosition _pos;
    private float _delay;
    /// <summary>
    /// Seconds until the next countdown tick; it starts at zero, so the first Update on a countdown
    /// box writes the label at once.
    /// </summary>
    private float delayTime;
    private int _timePaused;
    private DateTime _timePausedDT;

    public static Prompt Show(string text, PromptPosition pos = PromptPosition.CENTER, bool vanishManually = false, float delay = 2f)
    {
        EnsureInit();
        GameObject promptbox = null;
        // A box is created only the first time a position is used; later calls overwrite its text
        // and restart its delay, which extends its lifetime. A delay at or below zero means Update
        // never destroys it.
        bool dicExist = PromptList.ContainsKey(pos);
        if (!dicExist)
        {
            promptbox = NGUITools.AddChild(objUIRoot, objPromptPrefab);
            PromptList[pos] = promptbox;
        }

        promptbox = PromptList[pos];
        Prompt promptTool = promptbox.GetComponent<Prompt>();
        if (promptTool != null)
        {
            promptTool._pos = pos;
            promptTool._delay = delay;

            UILabel lableText = promptbox.transform.Find("lblPromptText").gameObject.GetComponent<UILabel>();
            lableText.text = text;
            setPosition(promptbox, pos);
        }
        else
        {
            Logger.Log("promptbox.GetComponent<Prompt>() = null");
            PromptList.Remove(pos);
            // Without a Prompt component the box could never time out, so it is dropped from the
            // cache and destroyed, and null is returned.
            Destroy(promptbox);
        }

        return promptTool;
    }

    public static Prompt Show(string text, int time, PromptPosition pos = PromptPosition.CENTER, bool vanishManually = false)
    {
        EnsureInit();
        waitTime = time;
        GameObject promptbox = NGUITools.AddChild(objUIRoot, objPromptPrefab);
        Prompt promptTool = promptbox.GetComponent<Prompt>();
        waitTimeLable = promptbox.transform.Find("lblPromptText").gameObject.GetComponent<UILabel>();
        waitText = text;
        setPosition(promptbox, pos);

        // The fade starts only after the full count, e.g. time 3 starts fading at 3 s and destroys
        // the box at 3.25 s.
        if (!vanishManually)
        {
            promptTool.FadeOut(waitTime);
        }
        return promptTool;
    }

    void Update()
    {
        // Runs on every live Prompt, but only the box holding the countdown label ticks the shared
        // countdown.
        if (waitTime >= 0 && null != waitTimeLable && waitTimeLable.transform.IsChildOf(transform))
        {
            delayTime -= Time.deltaTime;

            if (delayTime <= 0)
            {
                // Example for time 3: the label reads 3, 2, 1 and 0 at about 0, 1, 2 and 3
                // seconds; after writing 0, waitTime becomes -1 and ticking stops.
                delayTime = 1f;
                waitTimeLable.text = waitText + "[c35588]" + waitTime + "[-]秒！";

                --waitTime;
            }
        }

        // Only the first Show overload sets _delay, so countdown boxes keep it at zero and skip
        // this branch.
        if (_delay > 0)
        {
            _delay -= Time.deltaTime;
            if (_delay <= 0)
            {
                PromptList.Remove(_pos);
                Destroy(gameObject);
            }
        }
    }

    public static void ClearAll()
    {
        Prompt[] ps = FindObjectsOfType(typeof (Prompt)) as Prompt[];
        foreach (var p in ps)
        {
            // Only active Prompt objects are found; each is hidden and loses its Prompt component,
            // so Update no longer runs on it.
            NGUITools.SetActive(p.gameObject, false);
            Destroy(p);
        }
        PromptList.Clear();//清空
    }

    private static void setPosition(GameObject promptbox, PromptPosition pos)
    {
        Camera[] cameras = FindObjectsOfType<Camera>();
        if (cameras.Length == 0)
        {
            return;
        }
        // Takes the first active camera found. Viewport y values 0.8, 0.5 and 0.2 place the box
        // high, centred or low, always centred horizontally.
        Camera uicamera = cameras.Where(t => t.gameObject.activeSelf).FirstOrDefault();
        switch (pos)
        {
            case PromptPosition.UP:
                promptbox.transform.position = uicamera.ViewportToWorldPoint(new Vector3(0.5f, 0.8f, -uicamera.transform.position.z));
                break;
            case PromptPosition.CENTER:
                promptbox.transform.position = uicamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, -uicamera.transform.position.z));
                break;
            case PromptPosition.BOTTOM:
                promptbox.transform.position = uicamera.ViewportToWorldPoint(new Vector3(0.5f, 0.2f, -uicamera.transform.position.z));
                break;
        }
    }

    private static void EnsureInit()
    {
        // Unity's bool conversion is also false for destroyed objects, so the prefab and root are
        // fetched again once they have been destroyed.
        if (!objPromptPrefab)
        {
            objPromptPrefab = GameManager.GetResManager().LoadResource("Prefabs/PromptBox") as GameObject;
        }
        if (!objUIRoot)
        {
            objUIRoot = UIManager.GetInstance().uiroot.gameObject;
        }
    }

    public void FadeOut(float delay = 0f)
    {

        StartCoroutine(FadeOutAfterTimeout(delay));
    }

    private IEnumerator FadeOutAfterTimeout(float delay)
    {

        TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();

        tween.from = 1f;
        tween.to = 0f;
        tween.delay = delay;
        tween.duration = 0.25f;
        tween.Play(true);

        // Destroying at delay + 0.25 removes the box just as the 0.25 s fade reaches zero alpha.
        Destroy(gameObject, delay + 0.25f);

        yield break;
    }

    void OnApplicationPause(bool pauseStatus)
    {

        if (pauseStatus)
        {
            //切到后台，把倒计时的时间存下
            if (waitTime > 0)
            {
                // Every Prompt gets this call; whichever runs first while the count is positive
                // stores it and zeroes waitTime, so the others store nothing.
                _timePaused = waitTime;
                _timePausedDT = DateTime.UtcNow;
                waitTime = 0;
            }
        }
        else if (_timePaused > 0)
        {
            //重新切回到前台，根据切后台的时间间隔重新设置倒计时
            int t = _timePaused - (int)(DateTime.UtcNow - _timePausedDT).TotalSeconds;
            _timePaused = 0;
            // Example: 30 seconds left and 12.7 s in the background gives 30 - 12 = 18; if t is
            // not positive, waitTime stays 0 and the box is destroyed below.
            if (t > 0)
            {
                waitTime = t;
            }

            if (waitTime > 0 && null != waitTimeLable)
            {
                delayTime -= Time.deltaTime;

                if (delayTime <= 0)
                {
                    delayTime = 1f;
                    waitTimeLable.text = waitText + "[c35588]" + waitTime + "[-]秒！";

                    --waitTime;
                }
            }
            else
            {
                // The cache entry is removed only while it still points at this box, so a newer
                // box at the same position is kept.
                if (PromptList.ContainsKey(_pos) && PromptList[_pos] == gameObject)
                {
                    PromptList.Remove(_pos);
                }
                Destroy(gameObject);
            }
        }
    }
}
