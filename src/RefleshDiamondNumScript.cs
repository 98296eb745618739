/*
 * While enabled, asks CGIManager for the diamond count once per second, starting one second after
 * enabling.
 */
using UnityEngine;
public class RefleshDiamondNumScript : MonoBehaviour
{
    void OnEnable()
    {
        InvokeRepeating("Wait", 1, 1);
    }
    void Wait()
    {
        CGIManager.GetDiamondNumber();
    }
    void OnDisable()
    {
        CancelInvoke("Wait");
    }
}
