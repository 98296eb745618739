using UnityEngine;

namespace ReturnBonus
{
	/// <summary>
	/// The return bonus event while it runs: its data and the adapter that talks to the server.
	/// Panel finds it with FindObjectOfType.
	/// </summary>
	public class Lifetime : MonoBehaviour
	{
		public Adapter Adapter = new Adapter();

		public Data Data = new Data();
	}
}
