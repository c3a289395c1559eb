/*
 * Turns this object's children on within 160 units of the player, measured on x and y, and off
 * beyond that. stopApplyingPerformance records the current state so that each Radical call runs
 * only on a change, and at exactly 160 nothing happens.
 */
using UnityEngine;

public class distanceDisable160Universal : MonoBehaviour {
    public float distance;
    public GameObject player;
    public GameObject[] disabledObjects;
    public bool stopApplyingPerformance = false;
    public bool stopApplyingTrue = false;
	// Use this for initialization
    void Start()
    {
        // An object tagged Player must exist by Start, because Update reads it every frame.
        player = GameObject.FindGameObjectWithTag("Player");
        Radical.DeactivateChildren(transform);
    }
	
	// Update is called once per frame
	void Update () {
        distance = Vector2.Distance(transform.position, player.transform.position);
        if (distance > 160 && stopApplyingPerformance == true)
        {
            Radical.DeactivateChildren(transform);
            stopApplyingPerformance = false;
        }
        if (distance < 160 && stopApplyingPerformance == false)
        {
            Radical.ActivateChildren(transform);
            stopApplyingPerformance = true;
        }
	}
}
