/*
 * Puts the object at savedPoint and stops its Rigidbody2D motion.
 */
using UnityEngine;

public class playerSavePoints : MonoBehaviour
{
	public Transform savedPoint;
	
	public void GetToSavePoint()
	{
		transform.position = savedPoint.position;
		
		rigidbody2D.velocity = new Vector2(0f, 0f);
	}
}
