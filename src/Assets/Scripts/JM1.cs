/*
 * Reads keyboard input each frame to drive a 2D character's animator, a three-step attack counter,
 * jumping and horizontal movement, and tracks the nearest object tagged Enemy on each side. Update
 * collects input, ground contact and landing state. FixedUpdate turns the stored horizontal axis
 * into direct position changes and faces the character by setting its Y rotation to 0 or 180. The
 * animation event methods open and close canTransit and reset attackValue, so the combo only
 * advances while the animator allows it. Hang state lives on the child climb component, and
 * hangModeReset clears it.
 */
using UnityEngine;

public class JM1 : MonoBehaviour
{
	public float pSpeed = 1f;

	public Animator animator;

	public float axisVertical;
	public float axisHorizontal;

	public float distToGround;
	public bool grounded;
	public Transform groundedEnd;
	public LayerMask layerMask;

	public Vector3 velocityDirection;

	public bool groundHit;


	public bool playGroundHit1;
	public bool playGroundHit2;

	public bool stopMoveHorizontal;

	public climb climbChild;

	public bool right;
	public bool left;

	public bool canTransit = true;

	public int attackValue;

	public GameObject[] enemies;
	public GameObject rightEnemy;
	public GameObject leftEnemy;

	public float[] distances;

	public float sillyHighNumber = 1000f;

	public Vector2 distance2;
	public float distance;

	public Vector2 diff;
	public Vector2 diff2;

	public float lol;


	public float pSpeed2 = 1f;

	void Start()
	{
		animator = GetComponent <Animator>();
		climbChild = GetComponentInChildren<climb>();

	}

	public void AnimationcanTransitTrue()
	{
		canTransit = true;
	}
	
	public void AnimationcanTransitFalse()
	{
		canTransit = false;
	}

	public void AnimationResetAttackValue()
	{
		attackValue = 0;
		canTransit = true;
	}
	
	void Update()
	{
		Debug.Log("howmanytimes2");
		
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		// Squared distances are compared, so the closest enemy with a positive x offset becomes
		// rightEnemy and the closest with a negative offset becomes leftEnemy. An enemy level on x
		// (diff.x == 0) goes to neither side. With no enemies, both keep their old values.
		distance = Mathf.Infinity;
		float distanceLeft = Mathf.Infinity;
		foreach (GameObject enemy in enemies){
			diff = enemy.transform.position - transform.position;
			float curDstance = diff.sqrMagnitude;
			if(curDstance < distance){
				if(diff.x > 0f){
					rightEnemy = enemy;
					distance = curDstance;
				}
			}

			if(curDstance < distanceLeft){
				if(diff.x < 0f){
					leftEnemy = enemy;
					distanceLeft = curDstance;
				}
			}
		}
		
		// attackValue only rises while canTransit is true. A press while it is false fires the
		// current step's trigger again: at value 1 it sets "A" again. Values above 3 set no
		// trigger until AnimationResetAttackValue zeroes the counter.
		if(Input.GetKeyDown(KeyCode.X)){
			if(canTransit){
				attackValue++;
			}
			
			if(attackValue == 1){
				animator.SetTrigger("A");
			}
			
			if(attackValue == 2){
				animator.SetTrigger("AT");
			}
			
			
			if(attackValue == 3){
				animator.SetTrigger("ATT");
				Debug.Log("r");
			}
			
		}

		if(Input.GetKey (KeyCode.RightArrow)){
			right = true;
			left = false;
			
		}
	
		if(Input.GetKey(KeyCode.LeftArrow)){
			left = true;
			right = false;
			
		}
	
	
		axisVertical = Input.GetAxisRaw("Vertical");
		axisHorizontal = Input.GetAxisRaw("Horizontal");
		
		if(Input.GetKeyDown(KeyCode.Space) && grounded){
			animator.SetTrigger ("JumpTrigger");
			
			animator.ResetTrigger("pGroundHit");
			animator.ResetTrigger("pGroundHit2");
			
		}
		
		// A jump from a hang first clears hang mode and restores gravity 3 through hangModeReset,
		// then pushes with 1300 along local up.
		if(Input.GetKeyDown(KeyCode.Space) && climbChild.hangMode){
			hangModeReset();
			GetComponent<Rigidbody2D>().AddForce(transform.TransformDirection(Vector2.up)*1300f);
			animator.SetTrigger ("jumpHang");
			
			animator.ResetTrigger("pGroundHit");
			animator.ResetTrigger("pGroundHit2");
		}
	
	
		if(Input.GetKeyUp(KeyCode.Space)){
			animator.ResetTrigger("JumpTrigger");
		}
	
	
		// The linecast from the body to groundedEnd against layerMask decides grounded. Any
		// downward velocity latches groundHit, and landing clears it, so each landing fires its
		// trigger only once.
		grounded = Physics2D.Linecast(transform.position,groundedEnd.position,layerMask);
	
		if(GetComponent<Rigidbody2D>().velocity.y < 0){
			groundHit = true;
		}
	
		if(grounded && groundHit){
			
			// pSpeed comes from the last FixedUpdate: above zero gives the moving landing
			// "pGroundHit2", and exactly zero gives the standing landing "pGroundHit".
			if(pSpeed > 0f){
				animator.ResetTrigger ("jumpHang");				
				animator.SetTrigger ("pGroundHit2");
			}
	
			if(pSpeed == 0f){
				animator.SetTrigger ("pGroundHit");
			}
	
			groundHit = false;
		}

	}

	public void hangModeReset()
	{
		climbChild.hangMode = false;
		GetComponent<Rigidbody2D>().gravityScale = 3;
		stopMoveHorizontal = false;
	}



	void FixedUpdate()
	{
	
		velocityDirection = GetComponent<Rigidbody2D>().velocity;
		
		
		animator.SetFloat("velocityY", velocityDirection.y);
		
		
		// Movement writes transform.position at pSpeed2 units per second instead of using
		// rigidbody velocity. The zero-axis branch sits outside the stopMoveHorizontal guard, so
		// Speed still drops to 0 while hanging.
		if(!stopMoveHorizontal)
		{
		
			if(axisHorizontal > 0.0f){
				pSpeed = pSpeed2;
				animator.SetFloat("Speed", pSpeed);
				transform.eulerAngles = new Vector2(transform.eulerAngles.x, 0f);
				transform.position += new Vector3(1f,0f,0f) * pSpeed * Time.deltaTime;
			}
	
			if(axisHorizontal < 0.0f){
				pSpeed = pSpeed2;
				animator.SetFloat("Speed", pSpeed);
				transform.eulerAngles = new Vector2(transform.eulerAngles.x, 180f);
				transform.position += new Vector3(-1f,0f,0f) * pSpeed * Time.deltaTime;
			}
		
		}
	
		if(axisHorizontal == 0.0f){
			Debug.Log("GGG");
			pSpeed = 0f;
		
		
			animator.SetFloat("Speed", pSpeed);
		}
	
	}
	
	
	
	/// <summary>
	/// Animation event: the JumpTrigger set in Update starts the animation, and this applies the
	/// actual upward force of 1000.
	/// </summary>
	public void AnimationMethodJump()
	{
		GetComponent<Rigidbody2D>().AddForce(transform.TransformDirection(Vector2.up)*1000f);
	}

}
