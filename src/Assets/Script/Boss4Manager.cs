/*
 * Drives the boss's animation and effects from flags that other scripts set. Update turns
 * TriggerSpel1 or TriggerDisappear into one animator trigger and clears the flag, so setting a
 * flag several times before a frame still fires it once. The Animation* methods play clips from
 * the player's sound list, and AnimationSpelEvent also sets triggerEventUp on the BossJump found
 * on the Boss3 object.
 */
using UnityEngine;


public class Boss4Manager : MonoBehaviour {
	public Animator animator;
	public bool TriggerSpel1;
	public ParticleSystem particleSkill;
	public ParticleSystem particleSkil2;
	public BossJump bossJump;
	public bool TriggerDisappear;
	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	// Use this for initialization
	void Start () {
		// All sounds go through the AudioSource on the player's climbCollider child, so each call
		// here replaces whatever clip that source was playing.
		playerAudioSource = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("climbCollider").GetComponent<AudioSource>();
		playerSounds = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSounds>();
		animator = GetComponent<Animator> ();
		particleSkill = transform.FindChild ("energyBlast").GetComponent<ParticleSystem> ();
		particleSkil2 = transform.FindChild ("skillAttack").GetComponent<ParticleSystem> ();
		bossJump = GameObject.Find ("Boss3").GetComponent<BossJump> ();
	}
	/// <summary>
	/// Called by Boss3Trigger during its countdown; playrAudios must have an index 15, and pitch is
	/// picked between 0.8 and 0.9.
	/// </summary>
	public void startSpellSound () {
		playerAudioSource.pitch = Random.Range (0.8f, 0.9f);
		playerAudioSource.clip = playerSounds.playrAudios [15];
		playerAudioSource.Play();
	}
	public void AnimationSpellFirst () {
	}
	/// <summary>
	/// Removes the whole boss object with no delay.
	/// </summary>
	public void AnimationDisappearLast () {
		Destroy (this.gameObject, 0f);
	}
	public void AnimationSpel1Skil2 () {
		playerAudioSource.pitch = Random.Range (0.8f, 0.9f);
		playerAudioSource.clip = playerSounds.playrAudios [7];
		playerAudioSource.Play ();
		particleSkil2.Play ();
	}
	public void AnimationSpelEvent () {
		playerAudioSource.pitch = Random.Range (0.8f, 0.9f);
		playerAudioSource.clip = playerSounds.playrAudios [16];
		playerAudioSource.Play();
		bossJump.triggerEventUp = true;
	}
	// Update is called once per frame
	void Update () {
		if (TriggerDisappear == true) {
			animator.SetTrigger("Disappear");
			TriggerDisappear = false;
		}
		// Spel1 starts the energyBlast particles in the same frame as the animation trigger.
		if (TriggerSpel1 == true) {
			animator.SetTrigger("Spel1");
			particleSkill.Play ();
			TriggerSpel1 = false;
		}
	}
}
