/*
 * Moves the object each frame along the direction that Angle builds from degrees, at speed units
 * per second.
 */
using UnityEngine;

public class BulletInst : MonoBehaviour
{
	public float speed;
	
	public Vector3 direction;
	
	public void Angle(float z)
	{
		direction = new Vector3(Mathf.Cos(z * Mathf.Deg2Rad), Mathf.Sin(z * Mathf.Deg2Rad), 0f);
	}
	
	void Update()
	{
		transform.position = transform.position + direction * speed * Time.deltaTime;
	}
}
