/*
 * Empty MonoBehaviour in the ValviDor.PC namespace, with no members.
 */
using UnityEngine;
using ValviDor;
using Config;
using Ver;

namespace ValviDor.PC
{
    public class SelectSceneUI : MonoBehaviour
    {

    }
}
