/*
 * Moves and animates the firefly using flags from scrFireflyController and the light pull from
 * scrDetectLights. While it is alive and the level is not complete, it turns toward the point
 * opposite the pull and pushes along the pull. On a first glass contact it instead applies a
 * single impulse along the stored pre-hit velocity reflected off the contact normal. On death it
 * shows the death light for 0.02 s and pushes the body once in a random direction.
 */
using UnityEngine;

public class scrFirefly : MonoBehaviour {

	private GameObject objLightContainer;
	public GameObject objDeathLight;

	private scrDetectLights lnkDetectLights;
	private scrFireflyController lnkFireflyController;

	public Texture2D[] texFirefly = new Texture2D[6];
	private float fltAnimationSpeed = 0.03F;
	private float fltTimer;
	private float fltTimer2;
	private float fltSpeed = 5.0F;
	private float fltStunTime = 0.5F;
	private float fltKnockedOut;
	private float fltVelocity;
	private int intFireflyTextureIndex;
	private bool bolOneTime;
	private bool bolNullOnce;
	private Vector3 vecNewVelocity;

	// Use this for initialization
	void Awake() {
		objLightContainer = GameObject.FindGameObjectWithTag("tagLightContainer");
		lnkDetectLights = objLightContainer.GetComponent<scrDetectLights>();

		lnkFireflyController = GetComponent<scrFireflyController>();

		objDeathLight.transform.localScale = new Vector3(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update() {
		if(!lnkFireflyController.bolFireflyDead) {

				if(!lnkFireflyController.bolLevelCompleted) {
					transform.LookAt(transform.position - lnkDetectLights.vecResultant, -Vector3.forward);

					// fltKnockedOut records the time of the last bounce. For fltStunTime seconds
					// after it, the light force is not applied.
					if(!lnkFireflyController.bolHitGlass && Time.time - fltKnockedOut > fltStunTime) {
						rigidbody.AddForce(lnkDetectLights.vecResultant.normalized * fltSpeed);
					} 
					else if(lnkFireflyController.bolHitGlass && !bolNullOnce) {
						vecNewVelocity = Vector3.Reflect(lnkFireflyController.vecVelocity, lnkFireflyController.vecSurfaceAngle);
						// vecVelocity still holds the speed from before contact, because
						// scrFireflyController stops updating it while bolHitGlass is set. For
						// example, speed 2 gives a force of 50.
						fltVelocity = lnkFireflyController.vecVelocity.magnitude * 25;
						rigidbody.AddForce(vecNewVelocity.normalized * fltVelocity);
						bolNullOnce = true;
						fltKnockedOut = Time.time;
					}

					// The bounce is re-armed only once contact ends, so one continuous glass
					// contact gives one bounce.
					if(!lnkFireflyController.bolHitGlass) {
						bolNullOnce = false;
					}
				}

			
			if(Time.time - fltTimer > fltAnimationSpeed) {
				intFireflyTextureIndex = intFireflyTextureIndex + 1;
				// Advances one frame every 0.03 s. The modulo cycles through the six textures.
				renderer.material.mainTexture = texFirefly[intFireflyTextureIndex % 6];
				fltTimer = Time.time;
			}
		} else {
			if(!bolOneTime) {
				objDeathLight.transform.localScale = new Vector3(25, 0, 25);
				fltTimer2 = Time.time;

				rigidbody.AddForce(Random.Range(-1000, 1000), Random.Range(-1000, 1000), Random.Range(-1000, 1000));
	
				bolOneTime = true;
			}
			if(Time.time - fltTimer2 > 0.02F) {
				objDeathLight.transform.localScale = new Vector3(0, 0, 0);
			}
		}
	}
}
