/*
 * Drives a companion that fights with a root-motion attack, using the same name-matched state
 * machine as the other companions but with no flee behaviour. It follows the player, seeks the
 * search component's target, and in Shoot faces the enemy until it leaves range. Start and
 * Die_Enter register and remove it in slot 1 of the team switch manager.
 */
using UnityEngine;
using AxlPlay;

public class PrisonerAI : MonoBehaviour {

	public enum States
	{
		Idle,
		Follow,
		Seek,
		Shoot,
		Reload,
		Die
	}

	public GameObject controller;

	private float distanceToPlayer;

	public float distanceToEnemy;
	public float distanceFollow;
	public float distanceUnfollow;
	public float distanceAttack;

	public GameObject player;
	private Animator anim;
	private NavMeshAgent agent;
	private MySearch search;
	public GameObject enemy;
	private vp_DamageHandler hpCheckScript;
	private vp_DamageHandler myDamageHandler;
	private vp_Shooter shooter;
	/// <summary>
	/// Cleared on entering Shoot and set by OneHitTrue. Until it is set, Shoot stays in place even
	/// when the enemy moves out of range.
	/// </summary>
	private bool oneHit;

	private float agentDefaultSpeed;

	public AudioClip [] hitSounds;
	public AudioClip [] deathSounds;
	private MyCompanionAudioSource source;

	private float currentHealth;
	private float cachedHealth;

	// Use this for initialization
	public StateMachine<States> fsm;
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		fsm = StateMachine<States>.Initialize (this, States.Idle);
		
		anim = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent> ();
		shooter = GetComponentInChildren<vp_Shooter>();
		search = GetComponentInChildren<MySearch> ();
		myDamageHandler = GetComponent<vp_DamageHandler>();
		cachedHealth = myDamageHandler.CurrentHealth;
		agentDefaultSpeed = agent.speed;

        GameObject newController = (GameObject)Instantiate(controller, transform.position, transform.rotation);
        TeamSwitchAdvanced manager = GameObject.FindGameObjectWithTag("TeamSwitch").GetComponent<TeamSwitchAdvanced>();
        // Slot 1 holds this companion's spawned controller; Die_Enter destroys it.
        manager.controllers[1] = newController;
		source = GetComponentInChildren<MyCompanionAudioSource> ();
	}

	void OnEnable () {
		if (fsm != null) {
			fsm.ChangeState (States.Idle);
		}
	}

	void Idle_Update () {
		enemy = search.target;
		if (enemy != null) {
			fsm.ChangeState (States.Seek);
		} else if (distanceToPlayer >= distanceFollow){
			fsm.ChangeState (States.Follow);
		}
	}

	void Seek_Enter () {
		agent.Resume ();
		anim.SetBool ("move", true);
		hpCheckScript = enemy.GetComponentInParent<vp_DamageHandler> ();
	}

	void Seek_Update () {
		if (hpCheckScript != null && hpCheckScript.CurrentHealth > 0) {
			agent.SetDestination (enemy.transform.position);
			distanceToEnemy = Vector3.Distance (transform.position, enemy.transform.position);
			if (distanceToEnemy <= distanceAttack) {
				fsm.ChangeState (States.Shoot);				
			}
		} else {
			fsm.ChangeState (States.Idle);
		}
	}

	void Seek_Exit () {
		agent.Stop ();
		anim.SetBool ("move", false);
	}

	void Shoot_Enter () {
		anim.SetBool ("shoot", true);
		// Root motion is on only while shooting, so the attack animation moves the body.
		// Shoot_Exit turns it off again unless the machine reports Die.
		anim.applyRootMotion = true;
		oneHit = false;
	}

	public void OneHitTrue () {
		oneHit = true;
	}

	void Shoot_Update () {
		if (hpCheckScript != null && hpCheckScript.CurrentHealth > 0) {
			distanceToEnemy = Vector3.Distance (transform.position, enemy.transform.position);
			// Returns to Seek only after a hit has been flagged and the enemy is farther than
			// distanceAttack.
			if (oneHit && distanceToEnemy > distanceAttack) {
				fsm.ChangeState (States.Seek);
			}
			Vector3 enemyPos = new Vector3 (enemy.transform.position.x, transform.position.y, enemy.transform.position.z);		
			Quaternion targetRotation = Quaternion.LookRotation (enemyPos - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 2);
			
		} else {
			// When the enemy is dead or has no damage handler, re-targets from the search. A
			// target in range keeps Shoot, one farther away means Seek, and no target means Idle.
			enemy = search.target;
			if (enemy != null) {
				hpCheckScript = enemy.GetComponentInParent<vp_DamageHandler>();
				distanceToEnemy = Vector3.Distance (transform.position, enemy.transform.position);
				if (distanceToEnemy <= distanceAttack) {
					fsm.ChangeState (States.Shoot);				
				} else {
					fsm.ChangeState (States.Seek);
				}
			} else {
				fsm.ChangeState (States.Idle);
			}
		}
	}

	void Shoot_Exit () {
		if (fsm.State != States.Die) {
			anim.SetBool ("shoot", false);
			anim.applyRootMotion = false;
		}
	}

	void Follow_Enter () {
		if (player != null) agent.SetDestination (player.transform.position);
		agent.Resume ();
		anim.SetBool ("move", true);
	}

	void Follow_Update () {
		enemy = search.target;
		if (enemy != null) {
			fsm.ChangeState (States.Seek);
		} else {
			if (player != null) agent.SetDestination (player.transform.position);
			if (distanceToPlayer < distanceUnfollow) {
				fsm.ChangeState (States.Idle);
			}
		}
	}

	void Follow_Exit () {
		agent.Stop ();
		anim.SetBool ("move", false);
	}

	void Die_Enter () {
		source.MakeSound (deathSounds [Random.Range (0, deathSounds.Length)], true);
		anim.SetBool ("die", true);
		agent.enabled = false;
		// Clears slot 1 in the manager, destroys the spawned controller, and destroys the first
		// object found with the "Bat" tag.
		TeamSwitchAdvanced manager = GameObject.FindGameObjectWithTag ("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
		manager.team[1] = null;
		Destroy (manager.controllers[1]);
		GameObject bat = GameObject.FindGameObjectWithTag ("Bat");
		Destroy (bat.gameObject);
	}

	// Update is called once per frame
	void Update () {
		currentHealth = myDamageHandler.CurrentHealth;
		// The hit sound plays only when health falls below the lowest value seen so far; healing
		// does not lower cachedHealth.
		if (currentHealth < cachedHealth) {
			cachedHealth = currentHealth;
			if (source.canPlay) {
				source.MakeSound (hitSounds [Random.Range (0, hitSounds.Length)], false);
			}
		}
		if (currentHealth <= 0){
			fsm.ChangeState (States.Die);
		}
		if (player != null) {
			distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
		} else {
			// A missing player gives 99999, which keeps Idle leaning toward Follow for any smaller
			// distanceFollow.
			distanceToPlayer = 99999;
		}
	}

	/// <summary>
	/// Fires once through the child shooter; ammo is not counted here.
	/// </summary>
	public void ShootEnemy () {
		shooter.TryFire ();
	}
	
}
