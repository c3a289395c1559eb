using UnityEngine;

/// <summary>
/// Pins the object to its starting position by resetting it every frame, which undoes any other
/// movement.
/// </summary>
public class savePosition : MonoBehaviour {
    public Vector3 firstPosition;
	// Use this for initialization
	void Start () {
        firstPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = firstPosition;
	}
}
