using UnityEngine;

/// <summary>
/// Holds only playerRadius and has no behaviour of its own.
/// </summary>
public class ropeRadius : MonoBehaviour {
	public float playerRadius;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
