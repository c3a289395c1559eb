using UnityEngine;

public class climbThisObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnTriggerEnter2D( Collider2D col)
    {
        // Matched by collider name, not tag. The parent must handle thisObjectHanged and
        // HangModeExit, or SendMessage logs an error.
        if(col.name == "climbCollider")
        {
            transform.parent.SendMessage("thisObjectHanged");

        }
    }
    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.name == "climbCollider")
        {
            transform.parent.SendMessage("HangModeExit");

        }
    }
}
