/*
 * Lets a tip object remove its own GameObject when called.
 */
using UnityEngine;

public class UTips : MonoBehaviour
{
    public void DestroyMyself()
    {
        Destroy(this.gameObject);
    }
}
