/*
 * When this trigger meets a ropeRadius collider, unless either cantRopeMode flag is set, it hangs
 * the parent JM on that rope: velocity and gravity go to zero, JM's horizontal moves and rotation
 * stop, the ropeMode trigger fires, and each frame Update pins JM to the rope.
 */
using UnityEngine;

public class ropeMode : MonoBehaviour
{
	public bool canExit;
	
	public bool applyPosition;
	
	public bool cantRopeMode;
	
	public bool cantRopeMode2;
	
	public JM jm;
	
	public Animator playerAnimator;
	
	public ropeRadius rope;
	
	void Start()
	{
		jm = GetComponentInParent<JM>();
		
		playerAnimator = jm.GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.GetComponent<ropeRadius>() != null && !cantRopeMode && !cantRopeMode2)
		{
			rope = col.GetComponent<ropeRadius>();
			
			applyPosition = true;
			
			jm.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			jm.GetComponent<Rigidbody2D>().gravityScale = 0f;
			
			jm.stopMoveHorizontal = true;
			jm.stopRotating = true;
			
			playerAnimator.SetTrigger("ropeMode");
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.GetComponent<ropeRadius>() != null)
		{
			cantRopeMode = false;
		}
	}
	
	void Update()
	{
		if(applyPosition)
		{
			// Uses the rope's rotated down axis: at 90° on z, the point lies playerRadius to the
			// rope's right.
			Vector3 hangPosition = rope.transform.position + rope.transform.TransformDirection(new Vector3(0f, -rope.playerRadius, 0f));
			
			jm.transform.position = new Vector3(hangPosition.x, hangPosition.y, jm.transform.position.z);
			jm.transform.eulerAngles = new Vector3(0f, jm.transform.eulerAngles.y, rope.transform.eulerAngles.z);
		}
	}
}
