/*
 * Each frame, sums the pull of every tagged adjustable, flashing and moving light on the firefly
 * into vecResultant, which scrFirefly reads to turn and push it. Lights are found by tag once, in
 * Awake, which also fixes the array sizes, so objects tagged later are not counted. Update first
 * copies each light's fltLightIntensity and its distance to the firefly into parallel arrays.
 * Then, for every light, it adds a unit vector pointing toward that light in the XY plane, scaled
 * by intensity divided by 4π times distance.
 */
using UnityEngine;

public class scrDetectLights : MonoBehaviour {
	
	private GameObject[] aryAllAdjustableLights;
	private GameObject[] aryAllFlashingLights;
	private GameObject[] aryAllMovingLights;

	private GameObject objFirefly;

	private scrAdjustableLight lnkAdjustableLight;
	private scrFlashingLight lnkFlashingLight;
	private scrMovingLight lnkMovingLight;

	[HideInInspector] public float[] aryAllAdjustableLightsIntensity;
	[HideInInspector] public float[] aryAllFlashingLightsIntensity;
	[HideInInspector] public float[] aryAllMovingLightsIntensity;
	private float[] aryAllAdjustableLightsDistance;
	private float[] aryAllFlashingLightsDistance;
	private float[] aryAllMovingLightsDistance;
	[HideInInspector] public Vector3 vecResultant;

	// Use this for initialization
	void Awake() {
		objFirefly = GameObject.FindGameObjectWithTag("tagFirefly");

		aryAllAdjustableLights = GameObject.FindGameObjectsWithTag("tagAdjustableLight");
		aryAllAdjustableLightsIntensity = new float[aryAllAdjustableLights.Length];
		aryAllAdjustableLightsDistance = new float[aryAllAdjustableLights.Length];
		aryAllFlashingLights = GameObject.FindGameObjectsWithTag("tagFlashingLight");
		aryAllFlashingLightsIntensity = new float[aryAllFlashingLights.Length];
		aryAllFlashingLightsDistance = new float[aryAllFlashingLights.Length];
		aryAllMovingLights = GameObject.FindGameObjectsWithTag("tagMovingLight");
		aryAllMovingLightsIntensity = new float[aryAllMovingLights.Length];
		aryAllMovingLightsDistance = new float[aryAllMovingLights.Length];
	}
	
	// Update is called once per frame
	void Update() {
		// Reset every frame, so the sum reflects only the current intensities and positions.
		vecResultant = new Vector3(0, 0, 0);

		for(int i = 0; i < aryAllAdjustableLights.Length; i++) {
			// Looked up every frame. Each object with this tag has to carry scrAdjustableLight, or
			// reading its intensity fails.
			lnkAdjustableLight = aryAllAdjustableLights[i].GetComponent<scrAdjustableLight>();
			aryAllAdjustableLightsIntensity[i] = lnkAdjustableLight.fltLightIntensity;
		}
		for(int j = 0; j < aryAllAdjustableLights.Length; j++) {
			// Distance uses all three axes, while the direction in the sums below ignores Z.
			aryAllAdjustableLightsDistance[j] = Vector3.Distance(aryAllAdjustableLights[j].transform.position, objFirefly.transform.position);
		}

		for(int k = 0; k < aryAllFlashingLights.Length; k++) {
			lnkFlashingLight = aryAllFlashingLights[k].GetComponent<scrFlashingLight>();
			aryAllFlashingLightsIntensity[k] = lnkFlashingLight.fltLightIntensity;
		}
		for(int l = 0; l < aryAllFlashingLights.Length; l++) {
			aryAllFlashingLightsDistance[l] = Vector3.Distance(aryAllFlashingLights[l].transform.position, objFirefly.transform.position);
		}

		for(int m = 0; m < aryAllMovingLights.Length; m++) {
			lnkMovingLight = aryAllMovingLights[m].GetComponent<scrMovingLight>();
			aryAllMovingLightsIntensity[m] = lnkMovingLight.fltLightIntensity;
		}
		for(int n = 0; n < aryAllMovingLights.Length; n++) {
			aryAllMovingLightsDistance[n] = Vector3.Distance(aryAllMovingLights[n].transform.position, objFirefly.transform.position);
		}

		for(int i = 0; i < aryAllAdjustableLights.Length; i++) {
			// Worked example: a light 2 units to the right at intensity 2 adds (1,0,0) × 2 / (4π ×
			// 2), which is about (0.080, 0, 0). A light at intensity 0 adds nothing, whatever its
			// distance.
			vecResultant = vecResultant +
				new Vector3(aryAllAdjustableLights[i].transform.position.x - objFirefly.transform.position.x, 
				            aryAllAdjustableLights[i].transform.position.y - objFirefly.transform.position.y, 0).normalized *
					aryAllAdjustableLightsIntensity[i] / (4 * Mathf.PI * aryAllAdjustableLightsDistance[i]);
		}

		// Same sum for the flashing lights. Their intensity is only ever 0 or 1, so each
		// contributes either nothing or a full 1 / (4π × distance).
		for(int j = 0; j < aryAllFlashingLights.Length; j++) {
			vecResultant = vecResultant +
				new Vector3(aryAllFlashingLights[j].transform.position.x - objFirefly.transform.position.x, 
				            aryAllFlashingLights[j].transform.position.y - objFirefly.transform.position.y, 0).normalized *
					aryAllFlashingLightsIntensity[j] / (4 * Mathf.PI * aryAllFlashingLightsDistance[j]);
		}

		for(int k = 0; k < aryAllMovingLights.Length; k++) {
			vecResultant = vecResultant +
				new Vector3(aryAllMovingLights[k].transform.position.x - objFirefly.transform.position.x, 
				            aryAllMovingLights[k].transform.position.y - objFirefly.transform.position.y, 0).normalized *
					aryAllMovingLightsIntensity[k] / (4 * Mathf.PI * aryAllMovingLightsDistance[k]);
		}
	}
}
