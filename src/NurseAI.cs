/*
 * Runs a companion that follows the player, chases and shoots whatever its MySearch child reports
 * as target, can flee when set as coward, and dies when its health runs out. fsm calls each
 * state's Enter, Update and Exit handlers by name. Update feeds those handlers distanceToPlayer,
 * plays hit sounds and requests Die. Start spawns a controller prefab and registers it in slot 0
 * of the TeamSwitch, and Die_Enter clears and destroys that slot.
 */
using AxlPlay;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NurseAI : MonoBehaviour {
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
	private int ammo = 10;
	private Animator anim;
	private NavMeshAgent agent;
	private PistolAI pistol;
	private MySearch search;
	public GameObject enemy;
	private vp_DamageHandler hpCheckScript;
	private vp_DamageHandler myDamageHandler;
    public AudioClip[] hitSounds;
    public AudioClip[] deathSounds;
    private MyCompanionAudioSource source;
    private float currentHealth;
    private float cachedHealth;
    public enum States {
        Idle,
        Follow,
        Seek,
        Shoot,
        Reload,
        Flee,
        Die
    }
    public StateMachine<States> fsm;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		fsm = StateMachine<States>.Initialize(this, States.Idle);
		anim = GetComponent<Animator> ();
		agent = GetComponent<NavMeshAgent> ();
		pistol = GetComponentInChildren<PistolAI> ();
		search = GetComponentInChildren<MySearch> ();
		myDamageHandler = GetComponent<vp_DamageHandler> ();
		cachedHealth = myDamageHandler.CurrentHealth;
		GameObject newController = Instantiate (controller, transform.position, transform.rotation) as GameObject;
		TeamSwitchAdvanced sw = GameObject.FindGameObjectWithTag ("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
		sw.controllers [0] = newController;
		source = this.GetComponentInChildren<MyCompanionAudioSource> ();
	}
	void OnEnable () {
		// fsm is null on the first enable because Start runs later; on every later enable the
		// companion restarts in Idle.
		if (fsm != null) {
			fsm.ChangeState (States.Idle);
		}
	}

	//States
	void Idle_Update () {
		enemy = search.target;
		if (enemy != null) {
			fsm.ChangeState (States.Seek);
		} else {
			// Following starts at distanceFollow and ends below distanceUnfollow; with values of 5
			// and 2, the companion sets off when the player is 5 units away and stops once within
			// 2.
			if (distanceToPlayer >= distanceFollow) {
				fsm.ChangeState (States.Follow);
			}
		}
	}

	void Seek_Enter () {
		agent.Resume ();
		anim.SetBool ("move", true);
		// The enemy's health comes from the nearest vp_DamageHandler up its hierarchy; if none is
		// found, Seek returns to Idle and Shoot looks for a new target.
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

	//Shoot
	IEnumerator Shoot_Enter() {
		// Shoot_Enter is a coroutine, so the shoot animation starts 0.5 s after entering, while
		// Shoot_Update already turns toward the enemy.
		yield return new WaitForSeconds (.5f);
		anim.SetBool ("shoot", true);
	}

	void Shoot_Update() {
		if (hpCheckScript != null && hpCheckScript.CurrentHealth > 0) {
			if (coward) {
				distanceToEnemy = Vector3.Distance (transform.position, enemy.transform.position);
				if (distanceToEnemy < distanceScared) {
					// With pathCheck set, the companion flees only once the path to a point
					// distanceFlee behind it is complete; without it, it flees at once.
					if (pathCheck) {
						Vector3 runTo = transform.position - transform.forward * distanceFlee;
						agent.SetDestination (runTo);
						if (agent.pathStatus == NavMeshPathStatus.PathComplete) {
							agent.Stop ();
							fsm.ChangeState(States.Flee);
						}

					} else {
						fsm.ChangeState (States.Flee);
					}
				}
			}
			// The enemy's height is replaced with the companion's own, so it turns only around the
			// vertical axis.
			Vector3 enemyPos = new Vector3 (enemy.transform.position.x, transform.position.y, enemy.transform.position.z);
			var targetRotation = Quaternion.LookRotation(enemyPos - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
			// Each ShootEnemy call lowers ammo. At 0 or below the reload animation is requested
			// until FinishReload adds 10, which takes 0 back to 10.
			if (ammo <= 0) {
				anim.SetBool ("reload", true);
			}
		} else {
			// When the target is dead or its health cannot be read, the next target from search is
			// shot if in range or chased if not; with no target the companion goes to Idle.
			enemy = search.target;
			if (enemy != null) {
				hpCheckScript = enemy.GetComponentInParent<vp_DamageHandler> ();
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

	void Shoot_Exit() {
		// Leaves the shoot flag set when fsm.State reads Die.
		if (fsm.State != States.Die) {
			anim.SetBool ("shoot", false);
		}
	}

	//Flee
	void Flee_Enter() {
		agent.Resume ();
		anim.SetBool ("shoot", false);
		anim.SetBool ("move", true);
		// The flee point lies distanceFlee units behind the companion's current facing.
		Vector3 runTo = transform.position - transform.forward * distanceFlee;
		agent.SetDestination (runTo);
	}
	void Flee_Update () {
		if (agent.pathStatus == NavMeshPathStatus.PathPartial) {
			print ("INVALID!");
		}
		// Arrival counts only after the path is computed, the remaining distance is within
		// stoppingDistance, and the agent either has no path or has stopped.
		if (!agent.pathPending) {
			if (agent.remainingDistance <= agent.stoppingDistance) {
				if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f) {
					agent.Stop ();
					fsm.ChangeState (States.Idle);
				}
			}
		}
	}

	//Follow
	void Follow_Enter () {
		if (player != null)
			agent.SetDestination (player.transform.position);
		agent.Resume ();
		anim.SetBool ("move", true);
	}
	void Follow_Update () {
		enemy = search.target;
		if (enemy != null) {
			fsm.ChangeState (States.Seek);
		} else {
			if (player != null)
				agent.SetDestination (player.transform.position);
			if (distanceToPlayer < distanceUnfollow) {
				fsm.ChangeState (States.Idle);
			}
		}
	}
	void Follow_Exit () {
		agent.Stop ();
		anim.SetBool ("move", false);
	}

	//Die
	void Die_Enter () {
        source.MakeSound(deathSounds[Random.Range(0, deathSounds.Length)],true);
        anim.SetBool ("die", true);
		agent.enabled = false;
		TeamSwitchAdvanced sw = GameObject.FindGameObjectWithTag ("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
		// Clears slot 0 of the team, destroys the controller spawned in Start, then removes the
		// pistol's parent object.
		sw.team [0] = null;
		Destroy(sw.controllers[0]);
		Transform cont = pistol.transform.parent;
		Destroy (cont.gameObject);
	}
    void Update() {
        currentHealth = myDamageHandler.CurrentHealth;
        if (currentHealth < cachedHealth) {
            cachedHealth = currentHealth;
            if (source.canPlay) {
                source.MakeSound(hitSounds[Random.Range(0, hitSounds.Length)],false);
            }
        }
        if (currentHealth <= 0) {
            fsm.ChangeState(States.Die);
        }
        if (player != null) {
            distanceToPlayer = Vector3.Distance (transform.position, player.transform.position);
        } else {
			// With no player the distance is set to 99999, so Idle moves to Follow unless
			// distanceFollow is larger than that.
			distanceToPlayer = 99999;
		}
    }
    public void ShootEnemy() {
		ammo--;
		pistol.Shoot ();
	}
	public void FinishReload() {
		ammo += 10;
		anim.SetBool ("reload", false);
	}
}
