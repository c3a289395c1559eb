/*
 * Fires two reused child bullets instead of spawning new ones. While the player is within 300
 * units, two separate countdowns move each bullet back to the bPos child and reactivate it. Start
 * finds the player, the children and shared resources, and passes this object's Z rotation to each
 * bullet's Angle. Damage plays a hit sound, spawns the explosion particle and removes the object.
 */
using UnityEngine;


public class instantiateBullets : MonoBehaviour
{
	
	public GameObject prefab;
	
	public GameObject bPos;

	public GameObject instantiatedObject;
	
	public bool instTime;
	
	public float instTimeTimer = 3f;
	
	public GameObject particle;
	
	public GameObject particleIns;
	
	public ResourcesHolder resourcesHolder;
	
	public float distance;
	
	public Transform player;
	
	public Transform bullet;
	
	public Transform bullet2;

	public MeshRenderer meshRenderer;
	
	public string MRN;
	
	/// <summary>
	/// The first shots come after 10 s and 7 s; after that resetPosition and resetPosition2 reload
	/// the timers to 5 s and 8 s.
	/// </summary>
	public float timeTillRepeatTimer = 10f;
	
	public float timeTillRepeatTimer2 = 7f;
	
	public BulletInst bulletInst;
	
	public BulletInst bulletInst2;
	
	public PlayerSounds playerSounds;
	
	public AudioSource playerAudioSource;
	
	void Start()
	{
	
	playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
	
	playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
	
	player = GameObject.FindGameObjectWithTag("Player").transform;
	
	bPos = transform.FindChild("bPos").gameObject;
	
	
	
	resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
		
	particle = resourcesHolder.particleExplosion;
		
	prefab = resourcesHolder.canonBullet;
	
	
	bullet = transform.FindChild("bullet");
	bullet2 = transform.FindChild("bullet2");
	
	bulletInst = bullet.GetComponent<BulletInst>();
	bulletInst2 = bullet2.GetComponent<BulletInst>();
	

	
	meshRenderer = bullet.GetComponent<MeshRenderer>();
	
	
	
	bulletInst.Angle(transform.eulerAngles.z);
	bulletInst2.Angle(transform.eulerAngles.z);
	
	}

	public void resetPosition()
	{
		bullet.position = bPos.transform.position ;
			
		bullet.gameObject.SetActive(true);
		
		timeTillRepeatTimer = 5f;
	}
	
	public void resetPosition2()
	{
		bullet2.position = bPos.transform.position ;
			
		bullet2.gameObject.SetActive(true);
		
		timeTillRepeatTimer2 = 8f;
	}

void Update()
{
	
	distance = Vector2.Distance(transform.position,player.position);
	
	// Out of range, only instTimeTimer is reset. The bullet timers pause, so they resume where
	// they left off when the player comes back within 300.
	if(distance > 300)
	{
	instTimeTimer = 3f;
	}
	
	if(distance <= 300)
	{
		timeTillRepeatTimer -= Time.deltaTime;
		
		timeTillRepeatTimer2 -= Time.deltaTime;
		
		if(timeTillRepeatTimer <= 0f)
		{
		timeTillRepeatTimer = 5f;
		resetPosition();
		}
		
		if(timeTillRepeatTimer2 <= 0f)
		{
		timeTillRepeatTimer2 = 8f;
		resetPosition2();
		}
	}
}
	
/// <summary>
/// Stores the name of the given object in MRN and logs it.
/// </summary>
public void Name(GameObject messageReciverName)
{
MRN = messageReciverName.name;
Debug.Log(messageReciverName.name);
}

public void Damage()
{
	
	playerAudioSource.pitch = Random.Range(0.6f,0.8f);
	playerAudioSource.clip = playerSounds.playrAudios[4];
	playerAudioSource.Play();
	
	particleIns = Instantiate(particle, transform.position,Quaternion.Euler(0,0,0)) as GameObject;
	
	// A delay of 0 removes this object at the end of the current frame; the particle is not
	// parented to it, so it outlives the object.
	Destroy(gameObject,0f);
}
	
}
