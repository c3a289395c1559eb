using UnityEngine;

public class Win : MonoBehaviour {
    public menuButtons menuButtons1;
	// Use this for initialization
	void Start () {
        // Requires an object named "Events" that carries a menuButtons component.
        menuButtons1 = GameObject.Find("Events").GetComponent<menuButtons>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Any collider tagged Player that enters this trigger calls Win.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player")) {
            menuButtons1.Win();
        }
    }
}
