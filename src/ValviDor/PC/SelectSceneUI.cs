using UnityEngine;
using ValviDor;
using Config;
<<<<<<< HEAD
=======
using Ver;
>>>>>>> table

namespace ValviDor.PC
{
    /// <summary>
    /// This class has no members, so attaching it adds no behaviour.
    /// </summary>
    public class SelectSceneUI : MonoBehaviour
    {

    }
}
