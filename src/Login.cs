using UnityEngine;

/// <summary>
/// Unity calls Awake before Start; both are empty here.
/// </summary>
public class Login : MonoBehaviour {
	void Awake()
	{
	}
	// Use this for initialization
	void Start () {
		
	}
}
