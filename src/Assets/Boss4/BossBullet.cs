/*
 * Moves a boss bullet sideways at the static speed shared by every bullet and removes it after 5
 * s. For its first 0.1 s xDirection is 0, so it stays still; then it copies the boss's current
 * facing and keeps that direction.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour {

	public static float speed =60;
	public Boss4Movement Boss4Movement;
	public float xDirection;
	public float lateStartTimer = .1f;
	public bool lateStart = true;
	// Use this for initialization
	void Start () {
		Destroy (gameObject, 5);
		Boss4Movement = GameObject.Find ("Boss4").GetComponent<Boss4Movement> ();

	}

	public void DestroyMe()
	{
		Destroy (gameObject);
	}
	// Update is called once per frame
	void Update () {
		if (lateStart) {
			lateStartTimer -= Time.deltaTime;
			if(lateStartTimer <= 0)
			{
				xDirection = Boss4Movement.xDirection;
				lateStart = false;
			}
		}
		transform.position += new Vector3(speed * xDirection,0,0) * Time.deltaTime;
	}
}
