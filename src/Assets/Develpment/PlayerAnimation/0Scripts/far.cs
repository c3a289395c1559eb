/*
 * Resizes this RectTransform each frame from its distance to the fixed point (349.5, 276.5).
 */
using UnityEngine;

public class far : MonoBehaviour
{
    public RectTransform rectTransform;
    public float distance;
    public Vector3 ps;
    public float scaleToDistance;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        ps = transform.position;
    }

    void Update()
    {
        distance = Vector2.Distance(this.transform.position, new Vector2(349.5f, 276.5f));
        // Width falls by 0.01 per unit and height by 0.0001 per unit, so a distance of 50 gives
        // (0.5, 0.995).
        rectTransform.sizeDelta = new Vector3((1 - (distance * 0.01f)), (1 - (distance * 0.0001f)), 1);
    }
}
