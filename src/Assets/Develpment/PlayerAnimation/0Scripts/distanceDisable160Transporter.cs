using UnityEngine;

/// <summary>
/// Deactivates its children when the player is farther than 160 units in x and y. On the way back
/// in, it first flags the child transporter components whose parent is named "transporterL", then
/// reactivates the children.
/// </summary>
public class distanceDisable160Transporter : MonoBehaviour {
    public float distance;
    public GameObject player;
    public GameObject[] disabledObjects;
    public bool stopApplyingPerformance = false;
    public bool stopApplyingTrue = false;
    public Transform[] childs;
    public transporter[] transporters;
	// Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // Starts as active without switching the children off. If the player begins far away, the
        // first Update deactivates them, but if the player begins near, the transporter flags are
        // not set until after a far-then-near cycle.
        stopApplyingPerformance = true;
        transporters = transform.GetAllComponentsInChildren<transporter>();
    }
	
	// Update is called once per frame
	void Update () {
        distance = Vector2.Distance(transform.position, player.transform.position);
        if (distance > 160 && stopApplyingPerformance == true)
        {
            Radical.DeactivateChildren(transform);
            stopApplyingTrue = false;
            stopApplyingPerformance = false;
        }
        if (distance < 160 && stopApplyingPerformance == false && stopApplyingTrue == false)
        {
            foreach(transporter childTransporter in transporters)
            {
                if (childTransporter.transform.parent.name == "transporterL")
                {
                    // These flags are set before ActivateChildren runs, so they are already in
                    // place when the children come back on.
                    childTransporter.methodBoolStart2 = true;
                    childTransporter.lateStart = true;
                }
            }
            Radical.ActivateChildren(transform);
            stopApplyingPerformance = true;
            stopApplyingTrue = true;
        }
	}
}
