// Stand-in for the NGUI UI library (3.x API): a sprite atlas. There is no art here; an atlas
// only carries its name.
using UnityEngine;

public partial class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}
}
