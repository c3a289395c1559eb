/*
 * Follows the Player-tagged object each frame; while the static bossMode is set, it holds the
 * position it had when boss mode began.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	public float xCamera = 0.2f;
	
	public static bool bossMode;
	
	public GameObject player;
	
	public Camera camera1;
	
	public bool bossModeSaved;
	
	public Vector3 bossModePosition;
	
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		
		camera1 = GetComponent<Camera>();
	}
	
	void Update()
	{
		if(bossMode)
		{
			if(!bossModeSaved)
			{
				bossModePosition = transform.position;
				bossModeSaved = true;
			}
			
			transform.position = bossModePosition;
		}
		else if(player != null)
		{
			bossModeSaved = false;
			
			float width = camera1.orthographicSize * 2f * camera1.aspect;
			
			// Width 10, xCamera 0.2: the camera sits 3 right of the player, who shows 0.2 of the
			// view from the left.
			transform.position = new Vector3(player.transform.position.x + (0.5f - xCamera) * width, player.transform.position.y, transform.position.z);
		}
	}
}
