using UnityEngine;

/// <summary>
/// Moves the object found by the name "p" onto this object's position every frame.
/// </summary>
public class uiParent : MonoBehaviour {
    public Transform cPos;
	// Use this for initialization
	void Start () {
        cPos = GameObject.Find("p").transform;
	}
	
	// Update is called once per frame
	void Update () {
        cPos.position = transform.position;
	}
}
