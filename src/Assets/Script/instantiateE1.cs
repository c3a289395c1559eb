using UnityEngine;

public class instantiateE1 : MonoBehaviour {
	public GameObject enemy1;
	public GameObject e1Ins;
	// Use this for initialization
	void Start () {
		// enemy1 is the scene object named e1, found once at start.
		enemy1 = GameObject.Find ("e1");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
