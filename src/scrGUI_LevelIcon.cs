/*
 * A level-select icon that shows whether its level is finished and loads the level when tapped or
 * clicked. Start reads the completion flag from the level controller, which is found by tag.
 * Update uses a press-then-release check: the press must hit this object and the release must stay
 * near it. It then stores the level index in the controller and loads that build index.
 */
using UnityEngine;

public class scrGUI_LevelIcon : MonoBehaviour {

	private GameObject objLevelController;
	private scrLevelController lnkLevelController;
	
	// References
	public int intLevelIndex;
	private int intLevelFinished;

	public Material mtrLevelFinished;
	public Material mtrLevelUnfinished;

	// Getting Input Touch
	private float fltMousePositionX;
	private float fltMousePositionY;
	
	private bool bolInteract;

	// Use this for initialization
	void Start () {
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();

		// Determine if level has been completed
		intLevelFinished = lnkLevelController.intLevels[intLevelIndex - 1];
		// intLevels is read at intLevelIndex - 1, so level 1 uses element 0. A flag of 0 sets the
		// unfinished material, 1 sets the finished one, and any other value keeps the current
		// material.
		if(intLevelFinished == 0)
		{
			renderer.material = mtrLevelUnfinished;
		}
		else if(intLevelFinished == 1)
		{
			renderer.material = mtrLevelFinished;
		}
	}
	// Update is called once per frame
	void Update () {
		// Touch
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			if(Input.touchCount > 0)
			{
				// THE MOMENT THE TOUCH HAPPENS
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					fltMousePositionX = Input.GetTouch(0).position.x;
					fltMousePositionY = Input.GetTouch(0).position.y;

					if(Interact(fltMousePositionX, fltMousePositionY))
					{
						bolInteract = true;
					}
				}

				// THE MOMENT THE TOUCH ENDS
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// A touch release must stay within 2 pixels of the press on both axes.
					if(Tolerate(fltMousePositionX, Input.GetTouch(0).position.x))
					{
						if(Tolerate(fltMousePositionY, Input.GetTouch(0).position.y))
						{
							if(bolInteract == true)
							{
								// The level index is also the scene build index, so level 4 loads
								// build scene 4.
								lnkLevelController.intCurrentLevelIndex = intLevelIndex;
								Application.LoadLevel(lnkLevelController.intCurrentLevelIndex);
							}
						}
					}
					// Reset
					bolInteract = false;
				}
			}
		}
		
		// Desktop
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			// THE MOMENT THE MOUSE BUTTON CLICKS
			if(Input.GetMouseButtonDown(0))
			{
				fltMousePositionX = Input.mousePosition.x;
				fltMousePositionY = Input.mousePosition.y;
				
				if(Interact(fltMousePositionX, fltMousePositionY))
				{
					bolInteract = true;
				}
			}

			// THE MOMENT THE MOUSE BUTTON RELEASES
			if(Input.GetMouseButtonUp(0))
			{
				// A mouse release must be at exactly the press position.
				if(fltMousePositionX == Input.mousePosition.x)
				{
					if(fltMousePositionY == Input.mousePosition.y)
					{
						if(bolInteract == true)
						{
							lnkLevelController.intCurrentLevelIndex = intLevelIndex;
							Application.LoadLevel(lnkLevelController.intCurrentLevelIndex);
						}
					}
				}
				// Reset
				bolInteract = false;
			}		
		}
	}

	/// <summary>
	/// True only when the main camera's ray through the point hits this object first.
	/// </summary>
	private bool Interact(float fltInputCoordianteX, float fltInputCoordinateY)
	{
		// Raycast
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(fltInputCoordianteX, fltInputCoordinateY, 0));
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			// If found
			if(hit.transform.gameObject == gameObject)
			{
				return true;
			}
		}
		
		// Return
		return false;
	}
	
	/// <summary>
	/// Passes when the values differ by less than 2: 50 and 48.5 pass, but 50 and 48 fail.
	/// </summary>
	private bool Tolerate(float fltInputCoordinate1, float fltInputCoordinate2)
	{
		// Tolerated Difference
		float fltTolerance = 2.0f;
		
		// Tolerate
		if(fltInputCoordinate1 - fltInputCoordinate2 < fltTolerance && fltInputCoordinate2 - fltInputCoordinate1 < fltTolerance)
		{
			return true;
		}
		
		// Return
		return false;
	}
}
