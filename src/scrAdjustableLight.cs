/*
 * Turns the light on while a finger or the left mouse button is held over this object. On, it
 * swaps the object's texture and starts its sound. Each frame it ramps a public intensity up or
 * down, which scrDetectLights reads to pull the firefly. Input is checked by casting a ray from
 * the main camera through the screen point and testing whether the first thing hit is this object.
 * The intensity is clamped to 0..2 and sets the child light's X and Z scale to 1 plus intensity.
 */
using UnityEngine;

public class scrAdjustableLight : MonoBehaviour {

	public GameObject objLight;

	public Texture2D[] texStatus = new Texture2D[2];
	private float fltLightIntensityMax = 2.0F;
	[HideInInspector] public float fltLightIntensity;
	private float fltLightRange;
	private bool bolInput;

	private GameObject objLevelController;
	private scrLevelController lnkLevelController;

	// Use this for initialization
	void Awake() {
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
	}

	// Update is called once per frame
	void Update() {
		if(SystemInfo.deviceType == DeviceType.Handheld) {
			if(Input.touchCount > 0) {
				// With no touches, bolInput keeps its previous value. A held or moving touch that
				// misses this object leaves it unchanged. A touch in any other phase, such as
				// began or ended, clears it, so with several touches the later ones can override
				// earlier ones.
				for(int i = 0; i < Input.touchCount; i++) {
					if(Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {
						if(Interact(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y)) {
							bolInput = true;
						}
					} else {
						bolInput = false;
					}
				}
			}
		}

		if(SystemInfo.deviceType == DeviceType.Desktop) {
			if(Input.GetMouseButton(0)) {
				if(Interact(Input.mousePosition.x, Input.mousePosition.y)) {
					bolInput = true;
				}
			} else {
				bolInput = false;
			}
		}

		if(bolInput) {
			renderer.material.mainTexture = texStatus[1];

			if(!audio.isPlaying && lnkLevelController.bolSettingsSound) {
				audio.Play();
			}
		} else {
			renderer.material.mainTexture = texStatus[0];

			if(audio.isPlaying && lnkLevelController.bolSettingsSound) {
				audio.Stop();
			}
		}

		// Changes by 0.025 per frame, so going from 0 to full 2.0 takes 80 frames. A step from
		// exactly 2.0 reaches 2.025, which the clamps below trim back.
		if(bolInput && fltLightIntensity <= fltLightIntensityMax) {
			fltLightIntensity = fltLightIntensity + 0.025F;
		}
		if(!bolInput && fltLightIntensity >= 0F) {
			fltLightIntensity = fltLightIntensity - 0.025F;
		}

		if(fltLightIntensity > fltLightIntensityMax) {
			fltLightIntensity = fltLightIntensityMax;
		}
		if(fltLightIntensity < 0F) {
			fltLightIntensity = 0F;
		}

		// Intensity 0 gives scale 1 and intensity 2 gives scale 3.
		fltLightRange = 1 + fltLightIntensity;
		objLight.renderer.transform.localScale = new Vector3(fltLightRange, 1, fltLightRange);
	}

	bool Interact(float fltInputCoordianteX, float fltInputCoordinateY) {
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(fltInputCoordianteX, fltInputCoordinateY, 0));

		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)) {
			if (hit.transform.gameObject == gameObject) {
				return true;
			} 
			else {
				return false;
			}
		}
		else {
			return false;
		}						
	}
}
