/*
 * On the player's first touch it lets the Boss4 object move by clearing stopMovement, and switches
 * the parent GameManager's music to clip 22 of the player's sound list.
 */
using UnityEngine;

public class BossEnable : MonoBehaviour {
	public Boss4Movement boss4movement;
	public bool playOnce = true;
	// Use this for initialization
	void Start () {
		boss4movement = GameObject.Find ("Boss4").GetComponent <Boss4Movement>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D col) {
		if (col.CompareTag ("Player")) {
			boss4movement.stopMovement = false;
			// Destroy(this) removes only this component and takes effect after the current update,
			// so the rest of this call still runs; playOnce guards against a second entry before
			// then.
			Destroy (this);
			if(playOnce == true) {
				GetComponentInParent<GameManager>().audioSource.clip = GameObject.FindGameObjectWithTag ("Player").GetComponent<JM>().playerSounds.playrAudios[22];
				GetComponentInParent<GameManager>().audioSource.Play();
				playOnce = false;
			}
		}
	}
}
