// Stand-in for the NGUI UI library (3.x API): a sprite atlas. There is no art here; sprites keep
// only their atlas and sprite name.
using UnityEngine;

public partial class UIAtlas : MonoBehaviour
{
}
