using UnityEngine;

/// <summary>
/// Copies the local and world positions into public fields each frame so they show in the
/// Inspector.
/// </summary>
public class debugLocalPos : MonoBehaviour {
    public Vector3 position;
    public Vector3 localPosition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        localPosition = transform.localPosition;
        position = transform.position;
	}
}
