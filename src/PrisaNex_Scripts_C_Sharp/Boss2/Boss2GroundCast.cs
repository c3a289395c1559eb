/*
 * Each frame, casts a boxX by boxY box 20 units straight down from the parent's CastStart child
 * against the playerMeasure layers. The object's BoxCollider2D is off while the cast hits
 * something and on otherwise.
 */
using UnityEngine;

public class Boss2GroundCast : MonoBehaviour {
    public bool down;
    public LayerMask playerMeasure;
    public Transform castStart;
    public float boxX;
    public float boxY;
    public BoxCollider2D boxCollider;

    void Start()
    {
        castStart = transform.parent.FindChild("CastStart");
        boxCollider = GetComponent<BoxCollider2D>();
    }
    void Update()
    {
        down = Physics2D.BoxCast(new Vector2(castStart.position.x, castStart.position.y), new Vector2(boxX, boxY), 0, -Vector2.up, 20, playerMeasure); 
        if (down)
        {
            boxCollider.enabled = false;
        }
        else
        {
            boxCollider.enabled = true;
        }
    }
}
