/*
 * Lets a UI toggle arm a one-shot action: while armed, every frame the right mouse button is held
 * calls the registered OutCard callback, and a true result disarms it until the toggle arms it
 * again.
 */
using UnityEngine;

public class AutoPlay : MonoBehaviour
{
    private bool CanPlay = false;
    //这是一个公有委托类型
    public delegate bool OutCard();
    public OutCard _OutCard;
    public static AutoPlay Instance;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    public void OnChangeToggle(bool flag = false)
    {
        CanPlay = flag;
    }

    public void SetDelegate(OutCard _outcard)
    {
        _OutCard = _outcard;
    }

    // Update is called once per frame
    void Update()
    {
        if (!CanPlay)
        {
            return;
        }
        if (Input.GetMouseButton(1))
        {
            if(_OutCard())
            {
                CanPlay = false;
            }
        }
    }
}
