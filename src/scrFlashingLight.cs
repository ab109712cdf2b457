/*
 * Moves a light along a line or a circle and blinks it with separate off and on durations,
 * publishing fltLightIntensity as 0 or 1 for scrDetectLights. Awake takes the start position as
 * the source, builds a target or circle center from the inspector values, and lights it at once
 * unless fltDelay is positive. Each FixedUpdate first moves the object. Once fltDelay has passed,
 * it toggles the intensity whenever the time since the last toggle reaches the duration for the
 * current state, and updates the light scale, texture and sound.
 */
using UnityEngine;

public class scrFlashingLight : MonoBehaviour {
	
	public GameObject objLight;

	public Texture2D[] texStatus = new Texture2D[2];
	private Vector3 trmSource;
	private Vector3 trmTarget;
	private Vector3 trmCircleCenter;
	private float fltLightRange = 2.25F;
	public float fltDelay;
	public float fltMoveXRadius;
	public float fltMoveYDirection;
	public float fltSpeed;
	/// <summary>
	/// Index 0 is how long the light stays off and index 1 how long it stays on. The current
	/// intensity, cast to int, selects which one applies.
	/// </summary>
	public float[] fltFrequency = new float[2];
	private float fltCurrentTime;
	private float fltCircleParameter;
	[HideInInspector] public float fltLightIntensity;
	private int intAssymetric;
	public bool bolCircularMove;
	private bool bolOneTime;
	private bool bolMoveDirection;

	private GameObject objLevelController;
	private scrLevelController lnkLevelController;
	
	// Use this for initialization
	void Awake() {
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();

		if(fltSpeed < 0) {
			fltSpeed = -fltSpeed;
		}

		trmSource = transform.position;
		trmTarget = trmSource;

		if(bolCircularMove) {
			if(fltMoveYDirection < 0) {
				// In circle mode only the sign is kept, and it sets which way the light travels
				// around the circle.
				fltMoveYDirection = -1;
			} else {
				fltMoveYDirection = 1;
			}
			trmCircleCenter = transform.position;
		} else {
			trmTarget.x = trmTarget.x + fltMoveXRadius;
			trmTarget.y = trmTarget.y + fltMoveYDirection;
		}
		
		if(fltDelay > 0) {
			fltLightIntensity = 0;
			renderer.material.mainTexture = texStatus[0];
		} else {
			fltLightIntensity = 1;
			objLight.renderer.transform.localScale = new Vector3(fltLightRange, 1, fltLightRange);
			renderer.material.mainTexture = texStatus[1];
			if(lnkLevelController.bolSettingsSound) {
				audio.Play();
			}
		}

		fltCurrentTime = Time.time;
	}
	
	void FixedUpdate() {
		if(bolCircularMove) {		//Move circular
			// Point on a circle of radius fltMoveXRadius that passes through trmCircleCenter at
			// parameter 0. For example, parameter π gives trmCircleCenter plus 2 × radius on X.
			Vector3 vecCircleCoordinate = new Vector3(trmCircleCenter.x - fltMoveXRadius * Mathf.Cos(fltCircleParameter) + fltMoveXRadius, trmCircleCenter.y - fltMoveXRadius * Mathf.Sin(fltCircleParameter), 0);
			
			transform.position = Vector3.MoveTowards(transform.position, vecCircleCoordinate, fltSpeed * 10);
			// The parameter advances by fltSpeed radians per physics step.
			fltCircleParameter = fltCircleParameter - fltSpeed * fltMoveYDirection;
			// In circle mode trmTarget and trmCircleCenter are both the start position, so this
			// term is zero and the center stays put.
			trmCircleCenter = trmCircleCenter + (trmTarget - trmCircleCenter) * fltSpeed;
		} else {					//Move square
			if(bolMoveDirection) {		//Move from source to target
				transform.position = Vector3.MoveTowards(transform.position, trmTarget, fltSpeed);
				// Turns around within 0.1 units. bolMoveDirection starts false, so the first leg
				// heads for the source, which is the start point, and turns around at once.
				if(Vector3.Distance(transform.position, trmTarget) < 0.1F) {
					bolMoveDirection = !bolMoveDirection;
				}
			} 
			else {						//move from target to source
				transform.position = Vector3.MoveTowards(transform.position, trmSource, fltSpeed);
				if(Vector3.Distance(transform.position, trmSource) < 0.1F) {
					bolMoveDirection = !bolMoveDirection;
				}
			}
		}

		if(!bolOneTime) {
			// With fltDelay of 0 or less, this fires on the first step and restarts the timer for
			// the first lit period.
			if(Time.time - fltCurrentTime >= fltDelay) {
				bolOneTime = true;
				
				fltCurrentTime = Time.time;
				fltLightIntensity = 1;
				objLight.renderer.transform.localScale = new Vector3(fltLightRange, 1, fltLightRange);
				renderer.material.mainTexture = texStatus[1];
				if(lnkLevelController.bolSettingsSound) {
					audio.Play();
				}

			}
		} else {
			intAssymetric = (int)fltLightIntensity;
			if(Time.time - fltCurrentTime >= fltFrequency[intAssymetric]) {
				fltLightIntensity = 1 - fltLightIntensity;
				// Sound plays only when switching from off to on.
				if(fltLightIntensity == 1 && lnkLevelController.bolSettingsSound) {
					audio.Play();
				}

				fltCurrentTime = Time.time;
			}
			if(fltLightIntensity == 0) {
				objLight.renderer.transform.localScale = new Vector3(1, 1, 1);
				renderer.material.mainTexture = texStatus[0];
			} else {
				objLight.renderer.transform.localScale = new Vector3(fltLightRange, 1, fltLightRange);
				renderer.material.mainTexture = texStatus[1];
			}
		}		
	}
}
