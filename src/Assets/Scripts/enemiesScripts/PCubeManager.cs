using UnityEngine;

public class PCubeManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Only objects named exactly PCubeExplode or PCubeExplode2 persist. Every other instance
        // expires after 3 seconds.
        if( name != "PCubeExplode" && name != "PCubeExplode2")
        {
            Destroy(gameObject, 3f);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
