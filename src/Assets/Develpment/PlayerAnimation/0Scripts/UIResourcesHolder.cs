using UnityEngine;

/// <summary>
/// Menu sprites read by EventManager: level1 to level5 for indices 0 to 4, plus about.
/// </summary>
public class UIResourcesHolder : MonoBehaviour {
    public Sprite level1;
    public Sprite level2;
    public Sprite level3;
    public Sprite level4;
    public Sprite level5;
    public Sprite about;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
