/*
 * Moves Boss3 to the nearest of respawnPoints when it drops below y 150 or when 7 is pressed.
 */
using UnityEngine;

public class Boss3Respawn : MonoBehaviour {

	public Transform boss3;
	public Transform[] respawnPoints;
	public float distance;
	public Transform closests;
	public float respawnVector;
	// Use this for initialization
	void Start () {
		boss3 = GameObject.Find("Boss3").transform;
		
	}
	public void Respawn()
	{
		
		// Starting at infinity lets the first point win, and the strict comparison keeps the
		// earlier point on ties.
		distance = float.PositiveInfinity; 
		foreach(Transform respawnPoint in respawnPoints)
			{
				respawnVector = Vector2.Distance(respawnPoint.position, boss3.position);
					if(respawnVector < distance)
					{
						distance = respawnVector;
						closests = respawnPoint.transform;
					}
			}
	boss3.position = closests.position;
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Alpha7))
		{
			Respawn();
		}
		if(boss3.position.y < 150)
		{
		// Clearing startMeasure stops Boss3Movement's guides from sliding after the teleport.
		boss3.GetComponent<Boss3Movement>().startMeasure = false;
		Respawn();
		}
	}
}
