/*
 * Calls the player's Damage with 3 each time the player enters the sword's trigger.
 */
using UnityEngine;

public class SwordHit : MonoBehaviour {
	public PlayerGettingHit playerGettingHit;

	void Start () {
		playerGettingHit = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerGettingHit> ();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Player"))
		{
			playerGettingHit.Damage(3,transform,100,false);
		}
	}
}
