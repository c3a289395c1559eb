/*
 * Puts the player into a hang when its trigger touches a ledge marker tagged climbApplyer, and
 * drops the player if they leave the grab point. OnTriggerEnter2D turns the player to face the
 * ledge using the marker's name. Only when airborne does it freeze the body, snap it 0.8 below the
 * marker and save that position. Update then requires the parent to stay within 0.3 of the saved
 * point on both axes; otherwise it fires the fall trigger, moves the player down 2.5 and calls
 * jm.hangModeReset.
 */
using UnityEngine;

public class climb : MonoBehaviour
{
	public JM jm;
	public bool hangMode;
	public Animator playerAnimator;
	public float positionSave;
	public float positionSaveY;



	public GameObject emptyObject;
	
	
	public float timeTillCheck = 0.1f;
	
	public float timeTillRotate = 0.05f;
	
	public Transform climbDirectionCast;
	public float castDistance = 1;
	public bool cast;
	public bool climbDetected;
	public RaycastHit2D hit;
	
	public LayerMask climbMask;
	
	public bool right;
	public bool left;
	
	
	public PlayerGettingHit playerGettingHit;
	
	public float timeTillCanExit = 0.5f;
	
	
	public PlayerSounds playerSounds;
	
	public AudioSource playerAudioSource;
	
	
	void Start()
	{
	
		playerAudioSource = GetComponent<AudioSource>();
		
		
		playerSounds = GetComponentInParent<PlayerSounds>();
	
		jm = GetComponentInParent<JM>();

		playerGettingHit = GetComponentInParent<PlayerGettingHit>();
		
		playerAnimator = GetComponentInParent<Animator>();
		
		climbDirectionCast = transform.parent.FindChild("climbDirectionCast");
	}


/// <summary>
/// Clears attack, jump-attack and dash state on JM, so a combo started before the hang cannot carry
/// on from it.
/// </summary>
public void hangStart()
{
jm.jumpAttackValue = 0;
jm.attackValue = 0;
playerAnimator.ResetTrigger("JumpAttack2");
jm.dashmode1 = false;
jm.goCDA = false;
		jm.cantDownAttack = true;
		jm.stopMovingFast = false;
		jm.pSpeed2 = jm.pSpeed2Saver;
		jm.AnimationJumpAttackReset();
		jm.stopRotating = true;
}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		// A grab is refused while a fly hit (damage3Mode) is in progress.
		if(col.CompareTag("climbApplyer") && !playerGettingHit.damage3Mode)
		{

			playerAudioSource.pitch = Random.Range(0.8f,1.2f);
			playerAudioSource.clip = playerSounds.playrAudios[5];
			playerAudioSource.Play();
		
			timeTillCanExit = 0.4f;
			
			jm.UniversalStopAxisVerticalDownHangReset = true;
			
			timeTillRotate = 0.05f;
		
			// A marker named climbApplyerL faces the player right (Y 0), and climbApplyerR faces
			// them left (Y 180); other names leave the facing as it is.
			if(col.transform.name == "climbApplyerL")
			{
				jm.transform.eulerAngles = new Vector2(0f, 0f);
			}
			
			if(col.transform.name == "climbApplyerR")
			{
				jm.transform.eulerAngles = new Vector2(0f, 180f);
			}
		
			emptyObject = col.gameObject;
			
	
		
			if(jm.transform.eulerAngles.y == 0) // == right
			{
				right = true;
				left = false;
			}
			else
			{
				left = true;
				right = false;
			}
		
			
			
			// When grounded, touching a marker only sets the facing and no hang begins.
			if(!jm.grounded)
			{
				
			playerAnimator.SetBool("HangFall2",false);
				
			hangMode = true;
			playerAnimator.SetBool("hangMode",hangMode);
		
			jm.stopMoveHorizontal = true;
			
				
				
		
			jm.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
		    jm.GetComponent<Rigidbody2D>().gravityScale = 0f;
		
		    transform.parent.position = new Vector2(col.transform.position.x, col.transform.position.y - 0.8f); 
		
		    positionSave = transform.parent.transform.position.x;
			positionSaveY = transform.parent.transform.position.y;
		    
				playerAnimator.SetTrigger("hang");
				
				
				hangStart();
			}
		
		}
	}
	
	void Update()
	{
		
		if(hangMode)
		{
			
			// Every 0.4 s of hanging, this clears jm.UniversalStopAxisVerticalDownHangReset and
			// restarts the countdown.
			timeTillCanExit -= Time.deltaTime;
			
			if(timeTillCanExit <= 0)
			{
			jm.UniversalStopAxisVerticalDownHangReset = false;
			timeTillCanExit = 0.4f;
			}
			
			
			// The x drift must stay strictly inside 0.3: if the saved x is 10 and the parent is
			// now at 10.3, the player falls.
			if(positionSave < transform.parent.transform.position.x + 0.3f && positionSave > transform.parent.transform.position.x - 0.3f)
			{
				
			}
			else
			{
			playerAnimator.SetTrigger("HangFallTrigger");
			jm.transform.position = new Vector3(transform.position.x, transform.position.y - 2.5f, 0);
			
			jm.hangModeReset();
			}
			
			// Because && binds tighter, the y check is skipped once hangMode is already false.
			if(!hangMode || positionSaveY < transform.parent.transform.position.y + 0.3f && positionSaveY > transform.parent.transform.position.y - 0.3f)
			{
				
			}
			else
			{
			playerAnimator.SetTrigger("HangFallTrigger");
			jm.transform.position = new Vector3(transform.position.x, transform.position.y - 2.5f, 0);
			
			jm.hangModeReset();
			}
		}
		
	}
	}
