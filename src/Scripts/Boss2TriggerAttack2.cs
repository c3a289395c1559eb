/*
 * While the parent Boss2Movement has attack1Bomb set, box-casts from this object each frame and
 * calls Damage on the player for every frame the cast hits playerMask.
 */
using UnityEngine;

public class Boss2TriggerAttack2 : MonoBehaviour {

	public Boss2Movement boss2Movement;
	public PlayerGettingHit playerGettingHit;
	public bool castOK;
	public float boxX;
	public float boxY;
	public float castDistance;
	public LayerMask playerMask;

	void Start () 
	{
		boss2Movement = GetComponentInParent<Boss2Movement>();
		playerGettingHit = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGettingHit>();
	}

	void Update () 
	{
		if(boss2Movement.attack1Bomb == true)
		{
		// TransformDirection turns the cast with the parent's 180-degree yaw, so it points the way
		// the boss faces.
		castOK = Physics2D.BoxCast(new Vector2(transform.position.x,transform.position.y), new Vector2(boxX,boxY),0, transform.TransformDirection(Vector2.right), castDistance,playerMask);
		if(castOK == true)
			{
				playerGettingHit.Damage(3,transform,100,false);
			}
		}
	}
}
