/*
 * Drives a shotgun-armed companion through a state machine that runs each state's Enter, Update
 * and Exit methods, matched by name. Idle and Follow keep it near the player and switch to Seek
 * once the search component reports a target. Seek walks into attack range, Shoot turns toward the
 * enemy, and a coward may break off into Flee. Update runs every frame to play hit sounds, trigger
 * Die and refresh the player distance that the states read. Start and Die_Enter register and
 * remove the companion in slot 3 of the team switch manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AxlPlay;

public class PriestAI : MonoBehaviour {

	public enum States
	{
		Idle,
		Follow,
		Seek,
		Shoot,
		Reload,
		Flee,
		Die
	}

	public GameObject controller;

	private float distanceToPlayer;

	public float distanceToEnemy;
	public float distanceFollow;
	public float distanceUnfollow;
	public float distanceAttack;
	public bool coward;
	public bool pathCheck;
	public float distanceFlee;
	public float distanceScared;

	public GameObject player;
	private Animator anim;
	private NavMeshAgent agent;
	private ShootgunAI shootgun;
	private MySearch search;

	public GameObject enemy;
	/// <summary>
	/// Shells in the gun. Six ShootEnemy calls bring this to 0, Shoot_Update then sets the reload
	/// flag, and FinishReload adds six again, so the count is back to 6.
	/// </summary>
	private int ammo = 6;
	private vp_DamageHandler hpCheckScript;
	private vp_DamageHandler myDamageHandler;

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
		shootgun = GetComponentInChildren<ShootgunAI>();
		search = GetComponentInChildren<MySearch> ();
		myDamageHandler = GetComponent<vp_DamageHandler>();
		cachedHealth = myDamageHandler.CurrentHealth;

        // Spawns a copy of the controller here and stores it in slot 3, which Die_Enter later
        // destroys.
        GameObject newController = (GameObject)Instantiate(controller, transform.position, transform.rotation);
        TeamSwitchAdvanced manager = GameObject.FindGameObjectWithTag("TeamSwitch").GetComponent<TeamSwitchAdvanced>();
        manager.controllers[3] = newController;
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
		// Seek and Shoot judge whether the enemy is alive from the damage handler on it or its
		// parents; if none is found, they treat the enemy as dead.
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

	/// <summary>
	/// Runs as a coroutine, so the shoot flag is set half a second after the state is entered.
	/// </summary>
	IEnumerator Shoot_Enter () {
		yield return new WaitForSeconds(0.5f);
		anim.SetBool ("shoot", true);
	}

	void Shoot_Update () {
		if (hpCheckScript != null && hpCheckScript.CurrentHealth > 0) {
			if (coward) {
				distanceToEnemy = Vector3.Distance (transform.position, enemy.transform.position);
				if (distanceToEnemy < distanceScared) {
					if (pathCheck) {
						// Aims at a point distanceFlee units straight behind. With pathCheck on,
						// the companion flees only once a complete path to that point exists.
						Vector3 runTo = transform.position - transform.forward * distanceFlee;
						agent.SetDestination (runTo);	
						if (agent.pathStatus == NavMeshPathStatus.PathComplete) {
							agent.Stop ();
							fsm.ChangeState (States.Flee);
						}
					} else {
						fsm.ChangeState (States.Flee);
					}
				}
			}

			// Flattens the enemy position to this object's height so only yaw turns. Slerp by
			// deltaTime*2 covers about 0.033 of the remaining angle per frame at 60 fps.
			Vector3 enemyPos = new Vector3 (enemy.transform.position.x, transform.position.y, enemy.transform.position.z);		
			Quaternion targetRotation = Quaternion.LookRotation (enemyPos - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 2);

			if (ammo <= 0) {
				anim.SetBool ("reload", true);
			}
		} else {
			// When the enemy is gone or dead, takes the search's current target. It shoots if that
			// target is within distanceAttack, seeks it otherwise, and goes idle if there is none.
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
		}
	}

	void Flee_Enter () {
		agent.Resume ();
		anim.SetBool ("shoot", false);
		anim.SetBool ("move", true);
		Vector3 runTo = transform.position - transform.forward * distanceFlee;
		agent.SetDestination (runTo);
	}

	void Flee_Update () {
		if (agent.pathStatus == NavMeshPathStatus.PathPartial) {
			print ("INVALID!");
		}
		// Arrival means the path is computed, the remaining distance is within the stopping
		// distance, and the agent has no path or has stopped moving.
		if (!agent.pathPending) {
			if (agent.remainingDistance <= agent.stoppingDistance) {
				if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f) {
					agent.Stop ();
					fsm.ChangeState (States.Idle);
				}
			}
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
		// Plays a random death clip, stops navigation, clears slot 3 of the manager's team, and
		// destroys the spawned controller and the shotgun object.
		source.MakeSound (deathSounds [Random.Range (0, deathSounds.Length)], true);
		anim.SetBool ("die", true);
		agent.enabled = false;
		TeamSwitchAdvanced manager = GameObject.FindGameObjectWithTag ("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
		manager.team[3] = null;
		Destroy (manager.controllers[3]);
		Destroy (shootgun.gameObject);
	}

	// Update is called once per frame
	void Update () {
		currentHealth = myDamageHandler.CurrentHealth;
		// cachedHealth only moves down. Healing plays no sound, and a later hit sounds only once
		// health falls below the lowest value seen.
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
			// With no player the distance is 99999. For any smaller thresholds, this sends Idle
			// into Follow and keeps Follow from returning to Idle.
			distanceToPlayer = 99999;
		}
	}

	public void ShootEnemy () {
		ammo --;
		shootgun.Shoot ();
	}

	public void FinishReload () {
		ammo += 6;
		anim.SetBool ("reload",false);
	}

}
