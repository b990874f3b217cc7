// Stand-in for UFPS's damage handlers, controller, input and UI components, holding what the game's scripts set and read.
using UnityEngine;

public class vp_DamageHandler : MonoBehaviour {
	public float CurrentHealth;
}

public class vp_FPPlayerDamageHandler : vp_DamageHandler {
}

public class vp_FPController : MonoBehaviour {
	public float MotorAcceleration;
}

/// <summary>
/// With heroSwitch set (the game's own addition), the next Update turns the player by heroRotation
/// degrees about y.
/// </summary>
public class vp_FPInput : MonoBehaviour {
	public Vector2 MouseLookSensitivity;
	public float heroRotation;
	public bool heroSwitch;

	void Update () {
		if (heroSwitch) {
			transform.Rotate (new Vector3 (0f, heroRotation, 0f));
			heroSwitch = false;
		}
	}
}

public class vp_FPInputMobile : vp_FPInput {
}

public class vp_UICrosshair : MonoBehaviour {
	public bool AssistedTargeting;
	public Camera m_PlayerCamera;
}

public class vp_UIManager : MonoBehaviour {
	public vp_FPPlayerEventHandler Player;
}

public class vp_UFPSMobileDemo : MonoBehaviour {
	public vp_SimpleHUDMobile SimpleHUD;
}

public class vp_SimpleHUDMobile : MonoBehaviour {
}
