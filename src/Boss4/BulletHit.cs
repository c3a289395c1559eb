/*
 * Damages the player when they enter this trigger, then destroys the bullet this object belongs
 * to.
 */
using UnityEngine;

public class BulletHit : MonoBehaviour {
	public PlayerGettingHit playerGettingHit;
	public BossBullet bossBullet;
	// Use this for initialization
	void Start () {
		bossBullet = GetComponentInParent<BossBullet>();
		playerGettingHit = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerGettingHit> ();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Player"))
		{
			playerGettingHit.Damage(1,transform,100, false);
			bossBullet.DestroyMe();
		}
	}
}
