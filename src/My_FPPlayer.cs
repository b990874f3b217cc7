/*
 * Controls one playable team member: whenever it is enabled it hooks the shared UI to itself, it
 * watches its own health for hurt and death, and it can revive a nearby fallen teammate. Awake
 * finds the RootUI and the crosshair, which OnEnable needs because OnEnable runs before Start on
 * the first enable. Reaching zero health starts Die, which hands control to another controller or
 * shows game over and reloads the scene. Heal picks the closest DeadFriend, freezes the player and
 * starts Recover, which reads the same fr field.
 */
using AxlPlay;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class My_FPPlayer : MonoBehaviour {
	public GameObject dummy;
	public int myNum;
    public AudioClip[] hiSound;
    public AudioClip[] deathSounds;
    public AudioClip[] hurtSounds;
    public AudioClip[] healSound;
    private MyCompanionAudioSource source;
    private bool canSound = true;
    vp_FPController cntr;
	vp_FPInput inp;
	float defAcceleration;
	private GameObject fr;
    private GameObject ui;
    private vp_FPPlayerDamageHandler myHandler;

    //Fsm
    public enum States {
        Default,
        Heal,
        Die
    }
    
	private bool dead;
	private MyHealButton healButton;
	private MySwitchButton switchButton;
    private MyWeaponIcon weaponIcon;
	private bool healing;
    private vp_UICrosshair crosshair;
    private vp_FPInputMobile mobileInput;
    public StateMachine<States> fsm;
    private float currentHealth;
    private float cachedHealth;
	void Awake(){
        ui = GameObject.FindGameObjectWithTag("RootUI");
        crosshair = GameObject.FindGameObjectWithTag("Crosshair").GetComponent<vp_UICrosshair>();
    }
	void Start () {
        mobileInput = GetComponent<vp_FPInputMobile>();
		cntr = GetComponent<vp_FPController> ();
		defAcceleration = cntr.MotorAcceleration;
		inp = GetComponent<vp_FPInputMobile> ();
        myHandler = GetComponent<vp_FPPlayerDamageHandler>();
        cachedHealth = myHandler.CurrentHealth;
        fsm = StateMachine<States>.Initialize(this, States.Default);
        source = this.GetComponentInChildren<MyCompanionAudioSource> ();
	}
    /// <summary>
    /// On the first enable Start has not run yet, so source is null and the greeting sound plays
    /// only on later enables; for the same reason ResetSensitivity fetches mobileInput itself.
    /// </summary>
    void OnEnable() {
        vp_UIManager manager = ui.GetComponent<vp_UIManager>();
        manager.Player = GetComponent<vp_FPPlayerEventHandler>();
        vp_UFPSMobileDemo demo = ui.GetComponent<vp_UFPSMobileDemo>();
        demo.SimpleHUD = GetComponent<vp_SimpleHUDMobile>();
        // This local crosshair, found under the UI root, receives the camera; the AutoAim setting
        // below goes to the crosshair field found by tag in Awake.
        vp_UICrosshair crosshair = ui.GetComponentInChildren<vp_UICrosshair>();
        crosshair.m_PlayerCamera = GetComponentInChildren<Camera>();
        crosshair.enabled = true;
        ui.SetActive(true);
        manager.enabled = true;
        MyAmmoInfo ammoInfo = GameObject.FindGameObjectWithTag("AmmoInfo").GetComponent<MyAmmoInfo>();
        ammoInfo.handler = GetComponent<vp_FPPlayerEventHandler>();
        MyHealthInfo healthInfo = GameObject.FindGameObjectWithTag("HealthInfo").GetComponent<MyHealthInfo>();
        if (healthInfo != null) {
            healthInfo.handler = GetComponent<vp_FPPlayerEventHandler>();
        }
        healButton = GameObject.FindGameObjectWithTag("Heal").GetComponent<MyHealButton>();
        switchButton = GameObject.FindGameObjectWithTag("Switch").GetComponent<MySwitchButton>();
        switchButton.Activate();
        if (PlayerPrefs.HasKey("LookSensitivity")) {
            ResetSensitivity();
        }
        if (PlayerPrefs.GetInt("AutoAim") == 0) {
            this.crosshair.AssistedTargeting = false;
        } else {
            this.crosshair.AssistedTargeting = true;
        }
        switchButton.IconCheck();
        weaponIcon = GameObject.FindGameObjectWithTag("WeaponIcon").GetComponent<MyWeaponIcon>();
        weaponIcon.StartCoroutine("ResetIcon");
		if (source != null)
			source.MakeSound (hiSound [Random.Range (0, hiSound.Length)],true);
    }
    public void ResetSensitivity() {
        float val = PlayerPrefs.GetFloat("LookSensitivity");
        if (mobileInput == null) {
            mobileInput = GetComponent<vp_FPInputMobile>();
        }
        // Sensitivity is 100 times the stored 0 to 1 fraction, so 0.4 gives 40 on both axes, the
        // same scale MySensitivitySlider applies on release.
        mobileInput.MouseLookSensitivity = new Vector2(100f * val, 100f * val);
    }
    /// <summary>
    /// MyZoom starts this coroutine by its name string, so the name must match there.
    /// </summary>
    IEnumerator ResetSensitivityDelay() {
        yield return new WaitForSeconds(.7f);
        ResetSensitivity();
    }
    //States
    void Default_Update() {
        GameObject friend = GameObject.FindGameObjectWithTag("DeadFriend");
        if (friend != null) {
            GameObject closest = FindClosestFriend();
            if (closest == null) {
                return;
            }
            if (healButton.active == false) {
                if (Vector3.Distance(transform.position, closest.transform.position) < 2) {
                    healButton.Activate();
                }
            } else if (healButton.active == true) {
                if (Vector3.Distance(transform.position, closest.transform.position) > 2) {
                healButton.Deactivate();
                }
            }
        }
        //Fallback controller
        if (Input.GetKeyDown(KeyCode.T)) {
            Heal();
        }
    }
	GameObject FindClosestFriend(){
		GameObject[] deadFriends = GameObject.FindGameObjectsWithTag ("DeadFriend");
	    GameObject tMin = null;
	    // Distances are compared squared, so the 9999 starting value means a friend about 100
	    // units or farther away is never picked, and the method then returns null.
	    float minDist = 9999f;
	    Vector3 currentPos = transform.position;
	    foreach (GameObject t in deadFriends) {
	        Vector3 diff = t.transform.position - currentPos;
	        float curDist = diff.sqrMagnitude;
	        if (curDist < minDist) {
	            tMin = t;
	            minDist = curDist;
	        }
	    }
	    return tMin;
	}
	void Update(){
		if (!dead) {
			currentHealth = myHandler.CurrentHealth;
			// cachedHealth only follows drops. After health falls to 50, rises to 80 and is hit
			// down to 60, no hurt sound plays, because 60 is not below 50.
			if (currentHealth < cachedHealth) {
				cachedHealth = currentHealth;
				if (source.canPlay) {
					source.MakeSound (hurtSounds [Random.Range (0, hurtSounds.Length)], false);
				}
			}
			if (currentHealth <= 0) {
				StartCoroutine ("Die");
				dead = true;
			}
		}
	}
    public void GotoMenu() {
        StartCoroutine("GotoMenus");
    }
    IEnumerator GotoMenus() {
		yield return new WaitForSeconds (3f);
		SceneManager.LoadSceneAsync ("Menu");
	}
	IEnumerator Die(){
        source.MakeSound(deathSounds[Random.Range(0, deathSounds.Length)],true);
	    switchButton.Deactivate();
	    healButton.Deactivate();
		yield return new WaitForSeconds(2f);
		TeamSwitchAdvanced sw = GameObject.FindGameObjectWithTag("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
		int numOfActualControllers = 0;
		foreach (GameObject con in sw.controllers) {
			if (con != null) {
				numOfActualControllers++;
			}
		}
		// Counts the non-null entries of sw.controllers, this player's included. With another one
		// left, control switches to it; otherwise the Canvas's third child shows as game over for
		// 4 s before the scene reloads.
		if (numOfActualControllers > 1) {
			sw.SwitchPlayer ();
		} else {
			//Restart
            //Title (Game over)
            GameObject gameOver = GameObject.FindGameObjectWithTag("Canvas").transform.GetChild(2).gameObject;
            gameOver.SetActive(true);
            yield return new WaitForSeconds(4f);
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		}
		// The team entry at myNum is destroyed, and a dummy prefab is left at this player's pose
		// before the player object is removed.
		Destroy (sw.team [myNum]);
		Instantiate (dummy, transform.position, transform.rotation);
		Destroy (this.gameObject);
	}

	IEnumerator Recover(){
        source.MakeSound(healSound[Random.Range(0, healSound.Length)],true);
        switchButton.Deactivate();
		yield return new WaitForSeconds (2f);
		// fr is the friend chosen by Heal. Its animator gets alive only after the 2 s delay, and
		// movement and input come back at the same time.
		fr.GetComponent<Dummy> ().anim.SetBool ("alive", true);
		cntr.MotorAcceleration = defAcceleration;
		inp.enabled = true;
		switchButton.Activate();
	}
	public void Heal(){
		fr = FindClosestFriend ();
		if (fr != null) {
			if (fr.GetComponent<Dummy> ().dead == true) {
				if (Vector3.Distance (transform.position, fr.transform.position) <= 2) {
					// Clearing dead and the tag stops this friend from being found as a DeadFriend
					// again, so it cannot be healed twice.
					fr.GetComponent<Dummy> ().dead = false;
					fr.tag = "Untagged";
					healButton.Deactivate ();
					GetComponent<vp_FPPlayerEventHandler> ().Crouch.TryStart (true);
					// Zero acceleration and disabled input hold the player in the crouch until
					// Recover restores both.
					cntr.MotorAcceleration = 0;
					inp.enabled = false;
					StartCoroutine ("Recover");
				}
			}
		}
	}
}
