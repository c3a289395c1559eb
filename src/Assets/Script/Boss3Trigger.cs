/*
 * When the player enters this trigger it puts the scene into boss mode and starts a short
 * countdown on itself. At 0.4 seconds left it has Boss4Manager play the spell sound once. At zero
 * it sets Boss4Manager's TriggerSpel1 flag and destroys its own object, which leaves the rest of
 * the sequence to that manager's Update.
 */
using UnityEngine;

public class Boss3Trigger : MonoBehaviour {
	public Transform player;
	public JM jm;
	/// <summary>
	/// Set only by OnTriggerEnter2D; Update does nothing until it is true.
	/// </summary>
	public bool timeTillTrigger;
	public float timeTillTriggerTimer = 0.5f;
	public bool once = true;
	public Boss4Manager boss4Manager;
	public GameManager gameManager;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		jm = player.GetComponent<JM> ();
		boss4Manager = GameObject.Find ("Boss4").GetComponent<Boss4Manager> ();
		gameManager = GetComponentInParent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (timeTillTrigger == true) {

			// With the 0.5 default this fires about 0.1 seconds into the countdown, and once keeps
			// it to a single play.
			if(timeTillTriggerTimer <= 0.4f && once == true) {
				boss4Manager.startSpellSound();
				once = false;
			}

			timeTillTriggerTimer -= Time.deltaTime;
			if (timeTillTriggerTimer <= 0) {
				boss4Manager.TriggerSpel1 = true;
				timeTillTrigger = false;
				Destroy (this.gameObject, 0f);
			}
		}
	}
	public void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag ("Player")) {
			gameManager.menuButtons1.winMode = true;
			gameManager.audioSource.Stop();
			CameraMovement.bossMode = true;
			// Zeroes the player's rotation before the boss sequence starts.
			player.transform.eulerAngles = new Vector3(0, 0, 0);
			timeTillTrigger = true;
			jm.StopMovement ();
		}
	}
}
