// Stand-in for the NGUI UI library (3.x API): a draw call. Nothing is drawn here, so widgets hand
// out none; the type stays for the scripts that ask for one.
using UnityEngine;

public partial class UIDrawCall : MonoBehaviour
{
	public int renderQueue;
}
