// Stand-in for the NGUI UI library (3.x API): the spring that eases a scroll view back into its
// bounds after a drag. There is no drag input here, so no spring is ever started; the scripts
// only find one and switch it off.
using UnityEngine;

public partial class SpringPanel : MonoBehaviour
{
}
