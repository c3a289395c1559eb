/*
 * Applies Boss3Movement's jumps and runs the boss's rise-and-scream intro. When jump is set, the
 * next Update picks a horizontal speed from the gap width, and a vertical speed from the height
 * difference and from whether the far ground is lower or higher. It then sets the rigidbody
 * velocity once and clears the flag. triggerEventUp starts a rise that turns collision and gravity
 * on and ends in Scream. AnimationScreamLast then starts player movement and enables
 * Boss3Movement.
 */
using UnityEngine;

public class BossJump : MonoBehaviour {

	public float vX;
	public float vY;
	public float vYPositive;
	public bool jump;
	public Boss3Movement boss3Movement;
	public bool highToLow;
	public bool triggerEventUp;
	public ParticleSystem gate;
	public bool goUp;
	public float goUpTimer = 5;

	public Animator animator;
	public BoxCollider2D boxCollider;
	public bool TriggerScream;
	public Boss4Manager boss4Manager;
	public JM jm;
	public GameManager gameManager;
	public bool lowToHigh;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("Events").GetComponent<GameManager>();
		boss4Manager = GameObject.Find("Boss4").GetComponent<Boss4Manager>();
		boxCollider = GetComponent<BoxCollider2D>();
		boss3Movement = GetComponent<Boss3Movement>();
		animator = GetComponent<Animator>();
		gate = GameObject.Find("gateParticle").GetComponent<ParticleSystem>();
		jm = GameObject.FindGameObjectWithTag("Player").GetComponent<JM>();
	}
	public void AnimationScreamLast()
	{
		// Ends the intro: the manager's audio plays, the player may move, Boss3Movement runs and
		// winMode is cleared.
		gameManager.audioSource.clip = jm.playerSounds.playrAudios[21];
		
		gameManager.audioSource.Play();
		jm.StartMovement();
		boss3Movement.enabled = true;
		gameManager.menuButtons1.winMode = false;
	}
	void Update () {
		//Bewegt Boss auf x jump Position
			
		if(jump == true)
		{
			
			// Far ground below the boss sets highToLow and above sets lowToHigh; at equal height
			// neither is set.
			if(boss3Movement.yGroundPosition < transform.position.y)
			{
				highToLow = true;
			}
			else
			{
				highToLow = false;
			}
			
			if(boss3Movement.yDiffrence < 0)
			{
				boss3Movement.yDiffrence = boss3Movement.yDiffrence * -1;
				
			}
				if(boss3Movement.yGroundPosition > transform.position.y)
			{
				lowToHigh = true;
			}
				else
				{
					lowToHigh = false;
				}

			// The horizontal speed is chosen by gap width band. A gap of 80 to lower ground gives
			// vX 90, and to higher ground 60; any gap under 50 gives 40.
			if(boss3Movement.holeSizePrecise < 50)
			{
				vX =40;
			}
			if(boss3Movement.holeSizePrecise < 60 && boss3Movement.holeSizePrecise > 50)
			{
				if(highToLow == true)
				{
					vX =60;
				}
				if(lowToHigh == true)
				{
					vX =65;
				}
			}
			if(boss3Movement.holeSizePrecise < 100 && boss3Movement.holeSizePrecise > 60)
			{
				if(highToLow == true)
				{
					vX =90;
				}
				if(lowToHigh == true)
				{
					vX =60;
				}
			}
			if(boss3Movement.holeSizePrecise < 212 && boss3Movement.holeSizePrecise > 100)
			{if(highToLow == true)
				{
					vX =90;
				}
				if(lowToHigh == true)
				{
					vX =120	;
				}
			}
			
			// The vertical speed is chosen by height band. Jumping down always gets 120, up gets
			// the larger value and level the smaller; yDiffrence 10 with higher ground gives 180.
			if(boss3Movement.yDiffrence < 3)
			{
			
				if(highToLow == false)
				{
					if(lowToHigh == true)
					{
					vY = 150;
					}
					else
					{
					vY = 100;
					}

				}
				else
				{
					vY = 120;
				}
			
			}
			if(boss3Movement.yDiffrence < 12 && boss3Movement.yDiffrence > 3)
			{
				
				if(highToLow == false)
				{
					if(lowToHigh == true)
					{
					vY = 180;
					}
					else
					{
						vY = 130;
					}
				}
				else
				{
					vY = 120;
				}
		
			}
			if(boss3Movement.yDiffrence < 17 && boss3Movement.yDiffrence > 12)
			{
				
				if(highToLow == false)
				{
					if(lowToHigh == true)
					{
					vY = 200;
					}
					else
					{
						vY = 150;
					}
				}
				else
				{
					vY = 120;
				}
	
			}
			if(boss3Movement.yDiffrence < 31 && boss3Movement.yDiffrence > 17)
			{
				
				if(highToLow == false)
				{
					if(lowToHigh == true)
					{
					vY = 250;
					}
					else
					{
					vY = 200;
					}
				}
				else
				{
					vY = 120;
				}
	
			}
			// The velocity is applied once, signed by xDirection, and vX and vY are cleared so
			// each jump picks fresh values.
			rigidbody2D.velocity = new Vector2(vX * boss3Movement.xDirection,vY);
			vX = 0;
			vY = 0;
			jump = false;
			highToLow = false;
		}
		if(TriggerScream == true)
		{
			
			animator.SetTrigger("Scream");
			TriggerScream = false;
		}
		if(triggerEventUp == true)
		{
		animator.SetTrigger("EventUp");
		gate.Play();
		triggerEventUp = false;
		goUp = true;
		}
		if(goUp == true)
		{
		transform.position += new Vector3(0,5,0) *Time.deltaTime;
		goUpTimer-= Time.deltaTime;
			// Rises 5 units per second. From reaching y 191 until goUpTimer runs out, the
			// collider, gravity 30, sorting order 1 and TriggerDisappear are set every frame. When
			// the timer ends, Scream plays and the rise stops.
			if(transform.position.y >= 191 || goUpTimer <= 0)
			{
				boxCollider.enabled = true;
				rigidbody2D.gravityScale = 30;
				GetComponent<SpriteRenderer>().sortingOrder = 1;
			boss4Manager.TriggerDisappear=true;
			}
			if(goUpTimer <= 0)
			{
				animator.SetTrigger("Scream");
				goUp = false;
			}
		}
	}
}
