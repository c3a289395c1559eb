/*
 * Each frame it linecasts from this object to the parent's walkingGuideLimit child against
 * groundMask and passes the result to ArmoredManMovement, where false stops horizontal walking.
 */
using UnityEngine;

public class walkingGuide : MonoBehaviour {

    public Transform castLimit;
    public bool walkDterminder;
   public LayerMask groundMask;

    public ArmoredManMovement armoredManMovement;

    void Start () {
        castLimit = transform.parent.FindChild("walkingGuideLimit").transform;
        armoredManMovement = GetComponentInParent<ArmoredManMovement>();
	}
	
	void Update () {
        // With castLimit null, the previous result keeps being sent.
        if(castLimit != null) walkDterminder = Physics2D.Linecast(transform.position, castLimit.position, groundMask);
        armoredManMovement.walkingDterminderResult = walkDterminder;	
	}
}
