/*
 * Drags this UI object sideways while down is true, by comparing the current mouse position with
 * one sampled every 0.1 seconds.
 */
using UnityEngine;

public class UIMovement : MonoBehaviour {
    public bool down;
    public bool up;
    public Camera mainCamera;
    public Vector2 mousePos;
    public Vector2 mousePos2;
    public bool mousePos2Latency;
    /// <summary>
    /// Starts near zero so that the first Update samples mousePos2 at once.
    /// </summary>
    public float mousePos2LatencyTimer = 0.00001f;
	// Use this for initialization
	void Start () {
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
	}
    public void DownTrue()
    {
        down = true;
    }
    public void DownFalse()
    {
        down = false;
    }
	// Update is called once per frame
	void Update () {
        mousePos2LatencyTimer -= Time.deltaTime;
        if(mousePos2LatencyTimer <= 0)
        {
            mousePos2 = Input.mousePosition;
            mousePos2LatencyTimer = 0.1f;
        }
        mousePos = Input.mousePosition;
        if(down == true && mousePos != mousePos2)
        {
            // The target x is the current x plus the mouse drift since the last sample, so a mouse
            // at 500 and a sample at 450 give +50. Y stays the same, z is forced to 0, and
            // MoveTowards caps each step at 3000 units per second.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + mousePos.x - mousePos2.x,transform.position.y, 0), 3000 * Time.deltaTime);
        }
    }
}
