/*
 * Turns a press and release on this object into one of several menu actions, and can also pulse
 * its scale. Update records the press point from the first touch or the left mouse button and
 * checks it with Interact. On release it runs ButtonCommand only if the press hit this object and
 * the pointer barely moved. The level controller, found by tag in Start, holds the world, level
 * and in-game state that the commands change.
 */
using UnityEngine;

public class scrGUI_ButtonController : MonoBehaviour {

	private GameObject objLevelController;
	private scrLevelController lnkLevelController;

	private Vector3 vecButtonSize;

	public bool bolPulseAnimation;
	public int intButtonIndex;

	private float fltMousePositionX;
	private float fltMousePositionY;
	private float fltTimer;

	private bool bolInteract;

	/// <summary>
	/// Sign of the pulse step, flipped between 1 and -1 so the scale alternately grows and shrinks.
	/// </summary>
	private int intNegate = 1;

	// Use this for initialization
	void Start () {
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();

		if(bolPulseAnimation)
		{
			// Per-frame scale step on every axis, added or subtracted each frame for 0.7 seconds
			// at a time.
			vecButtonSize = new Vector3(0.001f, 0.001f, 0.001f);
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
					// A touch release counts only if it is within 2 pixels of the press point on
					// both axes, so a drag cancels the command.
					if(Tolerate(fltMousePositionX, Input.GetTouch(0).position.x))
					{
						if(Tolerate(fltMousePositionY, Input.GetTouch(0).position.y))
						{
							if(bolInteract == true)
							{
								ButtonCommand(intButtonIndex);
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
				// A mouse release must be at exactly the recorded press position, with no
				// tolerance.
				if(fltMousePositionX == Input.mousePosition.x)
				{
					if(fltMousePositionY == Input.mousePosition.y)
					{
						if(bolInteract == true)
						{
							ButtonCommand(intButtonIndex);
						}
					}
				}
				// Reset
				bolInteract = false;
			}		 		
		}

		// Other
		if(bolPulseAnimation)
		{
			// Animation Speed
			if(Time.time - fltTimer > 0.7f)
			{
				// Once more than 0.7 seconds have passed since the last flip, the direction
				// reverses and the timer restarts.
				intNegate = -intNegate;
				fltTimer = Time.time;
			}

			// Pulse Animation
			transform.localScale += vecButtonSize * intNegate;
		}
	}

	void ButtonCommand(int intIndex)
	{
	   // An index with no case does nothing. Cases 5 and 6 load by the build index stored in the
	   // controller.
	   switch(intIndex)
	   {
		// Level Selection
	   case 0: 
		   // Load
		   Application.LoadLevel("scnLevelSelection");
		   break;

		// Credits
	   case 1: 
		   Application.LoadLevel("scnCredits");
		   lnkLevelController.intCurrentWorld = 3;
		   break;

		// Settings
	   case 2: 
		   lnkLevelController.Settings();
		   Application.LoadLevel("scnSettings");
		   break;

		// Menu
	   case 3: 
		   Application.LoadLevel("scnMenu");
		   lnkLevelController.bolInGame = false;
		   break;

		// Quit
	   case 4: 
		   Application.Quit();
		   break;
		// Reload Current Level
		case 5:
			Application.LoadLevel(lnkLevelController.intCurrentLevelIndex);
			break;
		// Next Level
		case 6:
			// Advances the shared level index before loading, so index 3 becomes 4 and build index
			// 4 is loaded.
			lnkLevelController.intCurrentLevelIndex += 1;
			Application.LoadLevel(lnkLevelController.intCurrentLevelIndex);
			break;
		case 7:
			Application.LoadLevel("scnLevelSelection");	
			lnkLevelController.intCurrentWorld = 0;
			break;
		case 8:
			Application.LoadLevel("scnEasterEgg");	
			break;		
	   }
	}

	/// <summary>
	/// Casts a ray from the main camera through the screen point. It returns true only when the
	/// first thing hit is this object, so a button behind another collider does not respond.
	/// </summary>
	private bool Interact(float fltInputCoordianteX, float fltInputCoordinateY)
	{
		// Raycast
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(fltInputCoordianteX, fltInputCoordinateY, 0));
		Debug.DrawRay(ray.origin, ray.direction);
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
	/// True when the two values differ by less than 2 in either direction: 100 and 101.5 pass, but
	/// 100 and 102 fail.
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
