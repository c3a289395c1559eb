/*
 * Switches this object's children on within 160 units of the player and off beyond that, using
 * full 3D distance. On each switch-on it also flags the child ropeAnimation components: the one
 * named "ropeL" gets lateStart, and every other one gets lateStartStop.
 */
using UnityEngine;

public class distanceDisable160Rope : MonoBehaviour {
    public float distance;
    public GameObject player;
    /// <summary>
    /// stopApplyingPerformance marks the children as active. stopApplyingTrue blocks a repeat of
    /// the rope setup, and both are set and cleared together.
    /// </summary>
    public bool stopApplyingPerformance = false;
    public bool stopApplyingTrue = false;
    public ropeAnimation[] ropeAnimations;
    public Vector3 distance2;
    public float distance2Diff;

	// Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        Radical.DeactivateChildren(transform);
        // The ropeAnimation list is gathered once in Start, after the children are switched off,
        // and is reused on every later switch-on.
        ropeAnimations = transform.GetAllComponentsInChildren<ropeAnimation>();
    }

	// Update is called once per frame
	void Update () {
        distance2 = transform.position - player.transform.position;
        distance2Diff = distance2.sqrMagnitude;
        distance = Vector3.Distance(transform.position, player.transform.position);
        // Clearing both flags here lets the next approach run the activation and the rope setup
        // again.
        if (distance > 160 && stopApplyingPerformance == true)
        {
            Radical.DeactivateChildren(transform);
            stopApplyingTrue = false;
            stopApplyingPerformance = false;
        }
        if (distance < 160 && stopApplyingPerformance == false)
        {
            if (stopApplyingTrue == false)
            {
                Radical.ActivateChildren(transform);
                foreach(ropeAnimation rope in ropeAnimations)
                {
                    // Selects by exact object name, so a renamed rope falls into the lateStartStop
                    // branch.
                    if(rope.transform.name == "ropeL")
                    {
                        rope.lateStart = true;
                    }
                    else
                    {
                        rope.lateStartStop = true;
                    }
                }
            }
            stopApplyingPerformance = true;
            stopApplyingTrue = true;
        }
	}
}
