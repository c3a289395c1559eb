/*
 * Holds sprites and prefabs assigned in the inspector so that other scripts can take them from one
 * component. It computes nothing, and its Start and Update are empty.
 */
using UnityEngine;

public class ResourcesHolder : MonoBehaviour {
      //Sprites
    public Sprite shieldBroken;
    public Sprite shieldBroken2;
    public Sprite shieldBroken3;
    public Sprite hbRed;
    //Prefabs
    public GameObject orangeExplosion;
    public GameObject particleExplosion2;
    public GameObject particleExplosion;
    public GameObject boss2Ball;
    public GameObject canonBullet;
    public GameObject enemy1Version2;
    public GameObject RDEnemey1;
    public GameObject particleExplosion3;
    public GameObject blueExplosion;
    public GameObject boss4Bullet;
    public GameObject boss4Bullet2;
    public GameObject lastBossExplosion;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
