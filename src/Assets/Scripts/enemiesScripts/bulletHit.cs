using UnityEngine;

public class bulletHit : MonoBehaviour {

    public MeshRenderer meshRenderer;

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
            col.GetComponent<PlayerGettingHit>().Damage(1, transform,50,false);
            // The bullet deactivates after hitting the player once. Touching anything else leaves
            // it active.
            gameObject.SetActive(false);
        }
    }
}
