using UnityEngine;

public class ChangeSong : MonoBehaviour {
	public GameManager gameManager;
	// Use this for initialization
	void Start () {
		gameManager = GetComponentInParent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider entering stops the music, not only the player.
	/// </summary>
	void OnTriggerEnter2D () {
		gameManager.audioSource.Stop ();
	}
}
