/*
 * Damages the player on entering the trigger, with the push side chosen by right, then ignores
 * further entries for 0.1 seconds.
 */
using UnityEngine;

public class sawHit : MonoBehaviour {
	public bool right;
	/// <summary>
	/// If left false, the first 0.1 seconds after load deal no damage.
	/// </summary>
	public bool canHitTime;
	public float canHitTimer = 0.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (canHitTime == false) {
			canHitTimer -= Time.deltaTime;
			if(canHitTimer <= 0) {
				canHitTimer = 0.1f;
				canHitTime = true;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D col) {
		if (col.CompareTag ("Player")) {
			if (canHitTime == true) {
				if (right == true) {
					col.GetComponent<PlayerGettingHit> ().Damage (2, this.transform, 40f, true);
				}
				if (right == false) {
					col.GetComponent<PlayerGettingHit> ().Damage (2, this.transform, 40f, false);
				}
				canHitTime = false;
			}
		}
	}
}
