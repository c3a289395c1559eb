/*
 * Starts and ends a boss encounter around a trigger zone. When the player enters while the trigger
 * is armed, it sets the camera's static bossMode, sends bossMode up the hierarchy, sets
 * boss1Movement running and shows the boss blocks as solid. bossModeOffChild reverses this and
 * re-arms the trigger.
 */
using UnityEngine;

public class triggerBossBlocks : MonoBehaviour {

    public bool triggerOnceOnly = true;

    public GameObject[] bossBlocks;

    public GameObject boss1;
    public Boss1Movement boss1Movement;

    public CameraMovement cameraMovement;

    void Start()
    {
        cameraMovement = GameObject.Find("Main Camera").GetComponent<CameraMovement>();

        boss1 = GameObject.FindGameObjectWithTag("Boss1");
        boss1Movement = boss1.GetComponent<Boss1Movement>();

        // FindGameObjectsWithTag skips inactive objects, so the blocks are collected while active
        // and only then hidden. The array is kept for toggling them later.
        bossBlocks = GameObject.FindGameObjectsWithTag("bossBlocks");
        foreach (GameObject block in bossBlocks)
        {
            block.SetActive(false);
        }

    }

    /// <summary>
    /// Leaves the blocks active but moves them to layer 23 and hides their meshes. The next entry
    /// restores layer 0 and the renderers.
    /// </summary>
    public void bossModeOffChild()
    {
        CameraMovement.bossMode = false;
        GetComponent<BoxCollider2D>().enabled = true;

        boss1Movement.UniversalStopMovement = true;

        foreach (GameObject block in bossBlocks)
        {
            block.layer = 23;
            block.GetComponent<MeshRenderer>().enabled = false;
        }
        triggerOnceOnly = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.CompareTag("Player") && triggerOnceOnly == true)
        {
            SendMessageUpwards("bossMode");
            CameraMovement.bossMode = true;
            GetComponent<BoxCollider2D>().enabled = false;
            boss1Movement.UniversalStopMovement = false;
            boss1Movement.UniversalStopChoosingSystem = false;

            foreach (GameObject block in bossBlocks)
            {
                block.SetActive(true);
                block.layer = 0;
                block.GetComponent<MeshRenderer>().enabled = true;
            }
            triggerOnceOnly = false;
            
        }
    }

    void Update()
    {
        
    }
}
