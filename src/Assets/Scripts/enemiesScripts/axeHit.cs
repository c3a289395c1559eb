/*
 * Deals 2 damage with strength 70 to a Player-tagged collider entering the trigger. The right flag
 * picks whether the last Damage argument is true or false.
 */
using UnityEngine;

public class axeHit : MonoBehaviour {
    public bool right;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void OnTriggerEnter2D( Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            if (right)
            {
                col.GetComponent<PlayerGettingHit>().Damage(2, transform, 70, true);
            }

            if (!right)
            {
                col.GetComponent<PlayerGettingHit>().Damage(2, transform, 70, false);

            }

        }

    }
}
