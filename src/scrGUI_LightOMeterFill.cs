using UnityEngine;

public class scrGUI_LightOMeterFill : MonoBehaviour {

	public GameObject objLightOMeterMax;
	private GameObject objFirefly;
	private GameObject objLightContainer;

	private scrFireflyController lnkFireflyController;
	private scrDetectLights lnkDetectLights;

	public int intPercentLightOMeterMax;

	private float fltGetLight;
	private float fltMaxHeight;
	private float fltCurrentLight;
	private float fltDivision;
	private float fltAllLightIntensity = 0.0f;
	private float fltAllLightIntensityOnLevel = 0.0f;

	private float fltSpeed = 0.05f;

	void Awake()
	{
		objFirefly = GameObject.FindGameObjectWithTag("tagFirefly");
		objLightContainer = GameObject.FindGameObjectWithTag("tagLightContainer");

		lnkFireflyController = objFirefly.GetComponent<scrFireflyController>();
		lnkDetectLights = objLightContainer.GetComponent<scrDetectLights>();
	}

	// Use this for initialization
	void Start () {

		// The maximum scales with the light counts: adjustable lights count for 2 each, flashing
		// and moving lights for 1 each.
		fltAllLightIntensityOnLevel += 2 * lnkDetectLights.aryAllAdjustableLightsIntensity.Length;
		fltAllLightIntensityOnLevel += 1 * lnkDetectLights.aryAllFlashingLightsIntensity.Length;
		fltAllLightIntensityOnLevel += 1 * lnkDetectLights.aryAllMovingLightsIntensity.Length;
		
		// Set height limit beyond which firefly dies
		fltMaxHeight = (-0.1295f * intPercentLightOMeterMax);
		
		fltCurrentLight = 1.33f - fltGetLight;
		
		// X of meter max light is stated level max light; position supplies min value Z height
		objLightOMeterMax.transform.Translate(Vector3.forward * fltMaxHeight);
		
		// Division is initally per max, and not current, but will be divided by current after
		fltDivision = 1.295f / fltAllLightIntensityOnLevel;
		
		// Runs once at start, so it adds at most one unit of depth.
		if(transform.localScale.z < fltAllLightIntensityOnLevel)
		{
			transform.localScale += new Vector3(0, 0, 1.0f);
			transform.position -= new Vector3(0, 5, 0);
		}
		
		if(transform.localScale.z < fltCurrentLight)
		{
			transform.localScale += new Vector3(0, 0, fltSpeed);
			transform.position -= new Vector3(0, fltSpeed * 5, 0);
		}
		if(transform.localScale.z > fltCurrentLight)
		{
			transform.localScale -= new Vector3(0, 0, fltSpeed);
			transform.position += new Vector3(0, fltSpeed * 5, 0);
		}
	}
	
	// Update is called once per frame
	void Update() {

		// Reset
		fltAllLightIntensity = 0.0f;

		// Clamps the fill so the displayed amount never goes below 0.
		if(fltGetLight > 1.33f)
		{
			fltGetLight = 1.33f;
		}
		
		fltCurrentLight = 1.33f - fltGetLight;
		
		// Moves the fill 0.05 per frame toward the target and shifts it 0.25 so one edge stays in
		// place.
		if(transform.localScale.z < fltCurrentLight)
		{
			transform.localScale += new Vector3(0, 0, fltSpeed);
			transform.position -= new Vector3(0, fltSpeed * 5, 0);
		}
		if(transform.localScale.z > fltCurrentLight)
		{
			transform.localScale -= new Vector3(0, 0, fltSpeed);
			transform.position += new Vector3(0, fltSpeed * 5, 0);
		}

		// Distortion Lights
		for(int i = 0; i < lnkDetectLights.aryAllAdjustableLightsIntensity.Length; i++)
		{
			fltAllLightIntensity += lnkDetectLights.aryAllAdjustableLightsIntensity[i];
		}

		// Flashing
		for(int i = 0; i < lnkDetectLights.aryAllFlashingLightsIntensity.Length; i++)
		{
			fltAllLightIntensity += lnkDetectLights.aryAllFlashingLightsIntensity[i];
		}

		// Moving
		for(int i = 0; i < lnkDetectLights.aryAllMovingLightsIntensity.Length; i++)
		{
			fltAllLightIntensity += lnkDetectLights.aryAllMovingLightsIntensity[i];
		}

		// Assign Light Fill
		fltGetLight = fltAllLightIntensity * fltDivision;
		// If all light intensity is more than max light intensity
		if(fltAllLightIntensity / fltAllLightIntensityOnLevel > (intPercentLightOMeterMax / 100.0f))
		{
			if(!lnkFireflyController.bolLevelCompleted)
			{
				lnkFireflyController.bolFireflyDead = true;
				lnkFireflyController.bolLevelFailed = true;
			}
		}
	}
}
