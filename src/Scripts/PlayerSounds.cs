using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy scripts index playrAudios by fixed position, so reordering the array changes which sound
/// they play.
/// </summary>
public class PlayerSounds : MonoBehaviour {

    public AudioClip[] playrAudios;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
