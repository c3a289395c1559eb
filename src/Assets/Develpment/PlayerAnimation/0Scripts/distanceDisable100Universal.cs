/*
 * Turns this object's children on when the player comes within 100 units and off again beyond
 * that. It calls Radical's ActivateChildren or DeactivateChildren only when the state changes.
 */
using UnityEngine;

public class distanceDisable100Universal : MonoBehaviour {
    public float distance;
    public GameObject player;
    public GameObject[] disabledObjects;
    /// <summary>
    /// True while the children are active. Start switches them off, which matches the false
    /// default.
    /// </summary>
    public bool stopApplyingPerformance = false;
    public bool stopApplyingTrue = false;
    public Vector3 distance2;
    public float distance2Diff;
	// Use this for initialization
    void Start()
    {
        // An object tagged Player must exist by Start, because Update reads it every frame.
        player = GameObject.FindGameObjectWithTag("Player");
        Radical.DeactivateChildren(transform);
    }
	
	// Update is called once per frame
	void Update () {
        distance2 = player.transform.position - transform.position;
        distance2Diff = distance2.sqrMagnitude;
        // Measures distance on x and y only, while distance2Diff holds the squared full 3D
        // distance. At exactly 100 neither branch runs, so the state stays as it is.
        distance = Vector2.Distance(transform.position, player.transform.position);
        if (distance > 100 && stopApplyingPerformance == true)
        {
            Radical.DeactivateChildren(transform);
            stopApplyingPerformance = false;
        }
        if (distance < 100 && stopApplyingPerformance == false)
        {
            Radical.ActivateChildren(transform);
            stopApplyingPerformance = true;
        }
	}
}
