/*
 * Runs an arena encounter. The first time the player enters the trigger it raises every BW-tagged
 * wall, then spawns copies of the enemy1 prefab at a left and a right marker, five per side by
 * default, one per side every 0.5 s. GameManager forwards kills through numberKilledPlus, and at
 * ten kills the walls drop again.
 */
using UnityEngine;

public class ETrigger1 : MonoBehaviour {
    public GameObject enemy1;
    public GameObject e1Ins;
    public int numberOfLeftEnemies = 5;
    public int numberOfRightEnemies = 5;
    public Transform rightPos;
    public Transform leftPos;
    public bool onTriggerEnter;
    public GameObject[] blockWalls;
    public float insTimer1 = 0;
    public float insTimer2 = 0.0f;
    public int numberKilled;
    /// <summary>
    /// Makes the first player entry the only one that resets the kill count and raises the walls.
    /// </summary>
    public bool startOnceNumberKilled = true;
    public ResourcesHolder resourcesHolder;
    

	// Use this for initialization
	void Start () {

        leftPos = GameObject.Find("E1LeftPos").transform;
        rightPos = GameObject.Find("E1RightPos").transform;
        // FindGameObjectsWithTag returns only active objects, so the walls must be active when the
        // scene loads; they are hidden right after being collected.
        blockWalls = GameObject.FindGameObjectsWithTag("BW");
        resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
        enemy1 = resourcesHolder.RDEnemey1;
        foreach (GameObject BW in blockWalls)
        {
            BW.SetActive(false);

        }
	}

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            if (startOnceNumberKilled)
            {
                numberKilled = 0;
                startOnceNumberKilled = false;
                onTriggerEnter = true;
                foreach (GameObject BW in blockWalls)
                {
                    BW.SetActive(true);

                }
            }
        }
    }

    public void numberKilledPlus()
    {
        numberKilled += 1;
    }
	
	// Update is called once per frame
	void Update () {
        // Ten kills release the arena. Setting 111 keeps the count at or above 10, so the walls
        // are set inactive again on each later frame.
        if(numberKilled >= 10)
        {
            foreach (GameObject BW in blockWalls)
            {
                BW.SetActive(false);

            }
            numberKilled = 111;
        }
        if (onTriggerEnter)
        {
            if (numberOfLeftEnemies > 0)
            {
                // Both timers start at 0, so the first enemy on each side appears on the first
                // frame after entry. With five per side and 0.5 s between spawns, the last pair
                // appears about 2 s later.
                insTimer1 -= Time.deltaTime;
                if (insTimer1 <= 0)
                {
                    e1Ins = Instantiate(enemy1, leftPos.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                    numberOfLeftEnemies -= 1;
                    insTimer1 = 0.5f;
                }
            }
            if (numberOfRightEnemies > 0)
            {
                insTimer2 -= Time.deltaTime;
                if (insTimer2 <= 0)
                {
                    e1Ins = Instantiate(enemy1, rightPos.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                    numberOfRightEnemies -= 1;
                    insTimer2 = 0.5f;
                }
            }
        }
	}
}
