/*
 * Steps a highlight around the sprites in effectlist and stops it on a target index.
 * InitController computes the step count and starts the run. Update then moves one sprite per
 * interval, lengthens the interval by 0.1 s on each of the last six steps, and calls the end
 * action after the final step.
 */
using System;
using UnityEngine;

/// <summary>
///  活动旋转配置项 进行旋转
/// </summary>
public class ActivityDrawEffect : MonoBehaviour
{
    private float timeSpace = 0.1f;
    private bool isStartRolling = false;
    private System.Action end;
    private int roundTime = 3;
    public UISprite[] effectlist = new UISprite[8];

    private float currentTimeSpace;
    private int currentIndex = 0;
    private int lastIndex = 0;
    private int targetIndex = 0;
    private int totalStep = 0;

    void Start()
    {
        currentTimeSpace = timeSpace;

    }

    public void InitController(bool isOpen, int index, Action endAction)
    {
        Logger.Log("ActivityDrawEffect:InitController:index" + index);
        // A call made while a roll is running is ignored, so the first target is kept.
        if (isStartRolling)
            return;
        this.end = endAction;
        isStartRolling = true;
        targetIndex = index;
        timeSpace = 0.1f;
        currentTimeSpace = timeSpace;
        roundTime = 3;
        totalStep = StepDeal(currentIndex, targetIndex, roundTime);
        Logger.Log("totalStep:" + totalStep);

    }

    private int StepDeal(int curIndex, int tarIndex, int roundtime)
    {
        int count = effectlist.Length;
        // Counts the steps to finish the current lap, then roundtime full laps, then the steps to
        // reach the target; with 8 sprites, current 2, target 5 and 3 laps: 8 - 3 + 24 + 6 = 35
        // moves, ending on sprite 5.
        return count - (curIndex + 1) + (count * roundtime) + (tarIndex + 1);
    }

    private void RoundEnd()
    {
        if (end != null)
        {
            end();
        }
    }

    void Update()
    {
        if (!isStartRolling)
        {
            return;
        }
        currentTimeSpace -= Time.deltaTime;
        if (currentTimeSpace <= 0)
        {
            totalStep--;
            if (totalStep <= 5 && totalStep >= 0)
            {
                timeSpace += 0.1f;
            }
            if (totalStep < 0)
            {
                isStartRolling = false;
                RoundEnd();
                return;
            }
            lastIndex = currentIndex;
            currentIndex++;
            if (currentIndex > effectlist.Length - 1)
            {
                currentIndex = 0;
                roundTime--;
            }
            Logger.Log("currentIndex:" + currentIndex);
            effectlist[currentIndex].gameObject.SetActive(true);
            effectlist[lastIndex].gameObject.SetActive(false);
            currentTimeSpace = timeSpace;
        }
    }
}
