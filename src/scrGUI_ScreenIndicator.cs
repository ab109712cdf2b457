/*
 * Each frame, shows this indicator with the on material when its index matches the level
 * controller's current selection screen, and with the off material otherwise; Awake finds the
 * controller by tag.
 */
using UnityEngine;

public class scrGUI_ScreenIndicator : MonoBehaviour {

	private GameObject objLevelController;

	private scrLevelController lnkLevelController;

	public int intIndicatorIndex;
	public Material mtrIndicatorOff;
	public Material mtrIndicatorOn;

	void Awake()
	{
		objLevelController = GameObject.FindGameObjectWithTag("tagController");

		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
	}

	// Update is called once per frame
	void Update () {
		// If This Indicator Is Activated
		if(intIndicatorIndex == lnkLevelController.intCurrentSelectionScreen)
		{
			renderer.material = mtrIndicatorOn;
		}		
		else
		{
			renderer.material = mtrIndicatorOff;
		}

	}
}
