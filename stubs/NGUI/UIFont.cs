// Stand-in for the NGUI UI library (3.x API): a bitmap font. There are no glyphs here; labels
// measure text by their font size (see NGUIText).
using UnityEngine;

public partial class UIFont : MonoBehaviour
{
}
