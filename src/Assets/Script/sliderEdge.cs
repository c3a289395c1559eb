using UnityEngine;

public class sliderEdge : MonoBehaviour {
	public Transform playerPos;
	// Use this for initialization
	void Start () {
		playerPos = transform.FindChild ("pPos");
	}
	/// <summary>
	/// Snaps the player to the pPos child, then asks the parents to run slideModeMethod.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.CompareTag ("Player")) {
			col.transform.position = playerPos.transform.position;
			transform.SendMessageUpwards("slideModeMethod");
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
