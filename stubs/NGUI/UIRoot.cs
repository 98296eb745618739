// Stand-in for the NGUI UI library (3.x API): the root of a UI hierarchy. Nothing is drawn or
// scaled here; the scripts only find it and hang windows under it.
using UnityEngine;

public partial class UIRoot : MonoBehaviour
{
}
