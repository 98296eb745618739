/*
 * Component with a public isEnable flag and empty hover, press and disable handlers.
 */
using UnityEngine;
using ValviDor;

public class GH_ChangeMouseStyleItem : MonoBehaviour
{
    public bool isEnable = true;

    void OnHover(bool isOver)
    {
    }

    void OnPress(bool isPressed)
    {
    }

    void OnDisable()
    {
    }
}
