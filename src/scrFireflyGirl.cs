/*
 * Animates the goal character and its light from the firefly's state in scrFireflyController. Each
 * physics step it cycles six textures every 0.06 s. While the firefly lives, it faces the point
 * opposite the firefly in its own Z plane. While the firefly stays inside its trigger, the light's
 * X and Z scale shrinks linearly from 2.0 toward 0.9 over fltLength seconds. On exit the scale
 * resets to 2.0, unless the level is complete.
 */
using UnityEngine;

public class scrFireflyGirl : MonoBehaviour {

	private GameObject objFirefly;
	public GameObject objLight;
	private scrFireflyController lnkFireflyController;

	public Texture2D[] texFirefly = new Texture2D[6];
	private float fltAnimationSpeed = 0.06F;
	private float fltLightIntensityMax = 1.1F;
	private float fltTimer;
	private float fltTimer2;
	private int intFireflyTextureIndex;
	private bool bolOneTime;

	public Material mtrFireflyDead;

	// Use this for initialization
	void Awake() {
		objFirefly = GameObject.FindGameObjectWithTag("tagFirefly");
		lnkFireflyController = objFirefly.GetComponent<scrFireflyController>();
	}

	void FixedUpdate() {
		if(!lnkFireflyController.bolLevelFailed) {
			
			if(Time.time - fltTimer > fltAnimationSpeed) {
				intFireflyTextureIndex = intFireflyTextureIndex + 1;
				renderer.material.mainTexture = texFirefly[intFireflyTextureIndex % 6];
				fltTimer = Time.time;
			}

			if(!lnkFireflyController.bolFireflyDead) {
				Vector3 vecTarget = transform.position + transform.position - objFirefly.transform.position;
				vecTarget.z = transform.position.z;

				transform.LookAt(vecTarget, -Vector3.forward);

				if(lnkFireflyController.bolFireflyEntered && !lnkFireflyController.bolFireflyDead) {
					if(!bolOneTime) {
						// fltTimer2 is when the countdown ends. With fltLength 2, one second in
						// gives a scale of 1.1 × 1/2 + 0.9 = 1.45.
						fltTimer2 = Time.time + lnkFireflyController.fltLength;
						bolOneTime = true;
					}
					if(fltTimer2 - Time.time > 0) {
						objLight.transform.localScale = new Vector3(fltLightIntensityMax * (fltTimer2 - Time.time) / lnkFireflyController.fltLength + 0.9F, 2, fltLightIntensityMax * (fltTimer2 - Time.time) / lnkFireflyController.fltLength + 0.9F);
					}
				} else {
					if(!lnkFireflyController.bolLevelCompleted) {
						objLight.transform.localScale = new Vector3(fltLightIntensityMax + 0.9F, 2, fltLightIntensityMax + 0.9F);
						// Re-arms the countdown, so the next entry starts a fresh shrink.
						bolOneTime = false;
					}
				}
			}
		} else {
			renderer.material = mtrFireflyDead;
		}
	}
}
