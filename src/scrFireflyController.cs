/*
 * Holds the firefly's state flags, which scrFirefly, scrFireflyGirl and scrGUIController read, and
 * sets them from physics events. Entering the tagFireflyGirl trigger starts a timer, and staying
 * fltLength seconds completes the level. Entering any other trigger kills the firefly unless the
 * level is already complete. Glass collisions record the contact normal and a hit flag for the
 * bounce. On completion or death, FixedUpdate plays one sound and, two seconds later, shifts the
 * GUI container 30 units on Z once. Completion also marks the level done in intLevels and
 * PlayerPrefs.
 */
using UnityEngine;

public class scrFireflyController : MonoBehaviour {

	private GameObject objLevelController;
	private GameObject objGUIContainer;
	private scrLevelController lnkLevelController;

	[HideInInspector] public Vector3 vecVelocity;
	[HideInInspector] public Vector3 vecSurfaceAngle;
	[HideInInspector] public bool bolLevelCompleted;
	[HideInInspector] public bool bolLevelFailed;
	[HideInInspector] public bool bolFireflyDead;
	[HideInInspector] public bool bolFireflyEntered;
	[HideInInspector] public bool bolHitGlass;
	/// <summary>
	/// Seconds the firefly must stay in the girl's trigger. scrFireflyGirl also uses this value to
	/// time its light shrinking.
	/// </summary>
	[HideInInspector] public float fltLength = 2.0F;
	private bool bolOneTime;
	private bool bolOneTime2;
	private float fltTimer;
	private float fltTimer2;

	public AudioClip adcFireflyGirl;
	public AudioClip adcFireflyDead;
	public AudioClip adcGlassPlane;

	public Material mtrFireflyDead;

	// Use this for initialization
	void Awake() {
		objGUIContainer = GameObject.FindGameObjectWithTag("tagGUI");
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();

		if(!lnkLevelController.bolInGame) {
			lnkLevelController.bolInGame = true;
		}
	}

	void OnTriggerEnter(Collider colFirefly) {
		
		// Any trigger other than the girl is deadly, but once the level is completed none are.
		if(colFirefly.gameObject.tag == "tagFireflyGirl" && !bolFireflyDead) {
			bolFireflyEntered = true;
			fltTimer = Time.time;
		} else {
			if(!bolLevelCompleted) {
				renderer.material = mtrFireflyDead;
				bolFireflyDead = true;
			}
		}
	}

	void OnTriggerExit(Collider colFirefly){
		if(colFirefly.gameObject.tag == "tagFireflyGirl" && !bolFireflyDead) {
			bolFireflyEntered = false;
		}
	}

	void OnCollisionEnter(Collision colFirefly) {
		if(colFirefly.gameObject.tag == "tagGlass"){
			// Keeps the first contact's normal, which scrFirefly reflects vecVelocity off.
			vecSurfaceAngle = colFirefly.contacts[0].normal;
			bolHitGlass = true;

			if(!audio.isPlaying && lnkLevelController.bolSettingsSound) {
				audio.clip = adcGlassPlane;
				audio.Play();
			}
		}
	}

	/// <summary>
	/// Kept on stay and cleared on exit, so bolHitGlass holds while touching glass, however many
	/// physics steps run before scrFirefly's Update bounces once.
	/// </summary>
	void OnCollisionStay(Collision colFirefly) {
		if(colFirefly.gameObject.tag == "tagGlass"){
			bolHitGlass = true;
		}
	}

	void OnCollisionExit(Collision colFirefly) {
		if(colFirefly.gameObject.tag == "tagGlass"){
			bolHitGlass = false;
		}
	}

	// Update is called once per frame
	void Update() {
		if(!bolHitGlass) {
			// Frozen while touching glass, so it keeps the velocity from before the hit for the
			// bounce.
			vecVelocity = rigidbody.velocity;
		}
	}

	void FixedUpdate() {
		if(bolFireflyEntered && !bolFireflyDead) {
			// fltTimer is reset every step while the firefly is outside, so it holds the entry
			// time. With fltLength 2, the level completes 2 s after entry, and leaving earlier
			// restarts the count.
			if(Time.time - fltTimer >= fltLength) {
				bolLevelCompleted = true;
			}
		} else {
			fltTimer = Time.time;
		}

		if(bolLevelCompleted) {
			// bolOneTime is shared with the death branch below, so whichever of completion or
			// death comes first is the only one to play a sound.
			if(!bolOneTime) {
				if(lnkLevelController.bolSettingsSound) {
					audio.clip = adcFireflyGirl;
					audio.Play();
				}
				fltTimer2 = Time.time;
				
				bolOneTime = true;
			}
			// Level indices are one-based here, so level index 3 writes slot 2 and PlayerPrefs key
			// "2". This runs on every physics step while completed.
			lnkLevelController.intLevels[lnkLevelController.intCurrentLevelIndex-1] = 1;
			PlayerPrefs.SetInt((lnkLevelController.intCurrentLevelIndex-1).ToString(), 1);
			PlayerPrefs.Save();
			if(Time.time - fltTimer2 > 2.0F && !bolOneTime2) {
				objGUIContainer.transform.Translate(0, 0, 30);
				bolOneTime2 = true;
			}
		}

		if(bolFireflyDead || bolLevelFailed) {
			renderer.material = mtrFireflyDead;
			if(!bolOneTime) {
				if(lnkLevelController.bolSettingsSound) {
					audio.clip = adcFireflyDead;
					audio.Play();
				}
				if(lnkLevelController.bolSettingsVibration){
					Handheld.Vibrate();
				}
				fltTimer2 = Time.time;
				
				bolOneTime = true;
			}
			// bolOneTime2 is also shared with completion, so the GUI container moves only once in
			// total.
			if(Time.time - fltTimer2 > 2.0F  && !bolOneTime2) {
				objGUIContainer.transform.Translate(0, 0, 30);
				bolOneTime2 = true;
			}
		}
	}
}
