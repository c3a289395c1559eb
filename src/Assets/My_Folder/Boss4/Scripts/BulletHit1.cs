/*
 * When a Player-tagged collider enters this child trigger, deals 1 damage to the player and
 * destroys the parent bullet through DestroyMe.
 */
using UnityEngine;

public class BulletHit1 : MonoBehaviour {
	public PlayerGettingHit playerGettingHit;
	public BossBullet1 bossBullet;
	// Use this for initialization
	void Start () {
		bossBullet = GetComponentInParent<BossBullet1>();
		playerGettingHit = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGettingHit>();
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag("Player")) {
		playerGettingHit.Damage(1,transform,100f,false);
		bossBullet.DestroyMe();
		}
	}
}
