/*
 * Moves a boss bullet sideways at the static speed of 60 units/s that all bullets share. It adopts
 * Boss4's xDirection 0.1 s after spawning, and until then xDirection is 0 and the bullet stays
 * put. The bullet destroys itself after 5 s.
 */
using UnityEngine;

public class BossBullet1 : MonoBehaviour {
	public static float speed = 60;
	public Boss4Movement1 Boss4Movement;
	public float xDirection;
	public float lateStartTimer = 0.1f;
	public bool lateStart = true;
	void Start () {
		Destroy(gameObject,5);
		Boss4Movement = GameObject.Find("Boss4").GetComponent<Boss4Movement1>();
	}
	public void DestroyMe () {
		Destroy (gameObject);
	}
	void Update () {
		if (lateStart) {
			lateStartTimer -= Time.deltaTime;
			if (lateStartTimer <= 0) {
				xDirection = Boss4Movement.xDirection;
				lateStart = false;
			}
		}
		transform.position += new Vector3(speed * xDirection, 0, 0)* Time.deltaTime;
	}
}
