/*
 * On start, finds the tagged level controller and raises this object 40 units for each step of its
 * current world number.
 */
using UnityEngine;

public class scrWorldController : MonoBehaviour {
	
	private GameObject objLevelController;
	private scrLevelController lnkLevelController;

	// Use this for initialization
	void Start () {
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
		// The offset is applied once and measured in local space: world 3 moves the object 120
		// units along its own up axis.
		transform.Translate(0f, 40 * lnkLevelController.intCurrentWorld, 0f);
	}
}
