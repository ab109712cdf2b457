using UnityEngine;

/// <summary>
/// Pages are 2 * 17.82 = 35.64 units apart; page n sits at x = -35.64 * n.
/// </summary>
public class scrGUI_LevelScroll : MonoBehaviour {
	
	private GameObject objLevelController;
	private scrLevelController lnkLevelController;

	// References
	public int intAllSelectionScreen;

	// Level Selection
	bool bolInput;
	float fltMouseDeltaPosition;

	private float fltHalfScreen = 17.820f;

	// Level Selection
	public int intWorldSelectionScreen;

	// Credits
	public bool bolCredits;

	void Awake()
	{
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();

		// Initialize mouse position
		fltMouseDeltaPosition = Input.mousePosition.x;

		// If currentscreen surpasses max
		if(bolCredits && lnkLevelController.intCurrentSelectionScreen >= intAllSelectionScreen)
		{
			// On the credits screen a stale page index from another screen is reset to 0.
			lnkLevelController.intCurrentSelectionScreen = 0;
		}
	}

	// Use this for initialization
	void Start () {
		// Go to current screen
		transform.Translate(-2 * fltHalfScreen * lnkLevelController.intCurrentSelectionScreen, 0, 0);
	}

	// Update is called once per frame
	void Update () {

		// Touch
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			if(Input.touchCount > 0)
			{
				// INPUT CHECK
				bolInput = true;

				//Move Left and Right
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Moved)
				{
					if(intWorldSelectionScreen == lnkLevelController.intCurrentWorld)
					{
						// Divide delta position with precision
						ScrollScreen(Input.GetTouch(0).deltaPosition.x / 4.0f);
					}
				}
			}
			else
			{
				// INPUT CHECK
				bolInput = false;
			}
		}

		// Desktop
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			// Move Left and Right
			if(Input.GetMouseButton(0))
			{
				// INPUT CHECK
				bolInput = true;

				if(Input.mousePosition.x - fltMouseDeltaPosition != 0)
				{
					if(intWorldSelectionScreen == lnkLevelController.intCurrentWorld)
					{
						ScrollScreen((Input.mousePosition.x - fltMouseDeltaPosition) / 8.0f);
					}
				}
			}
			else
			{
				// INPUT CHECK
				bolInput = false;
			}
		}
		// Snap the screen back to the nearest position when no input
		if(!bolInput && lnkLevelController.intCurrentWorld != 0)
		{
			// When input stops, snaps back at 0.75 units per frame to the current page's x.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(-2 * fltHalfScreen * lnkLevelController.intCurrentSelectionScreen, transform.position.y, transform.position.z), 0.75f);
		}

		// Stored every frame, even when no drag happens, so the next delta is measured from the
		// latest position.
		fltMouseDeltaPosition = Input.mousePosition.x;

		// If in world menu
		if(lnkLevelController.intCurrentWorld == 0)
		{
			// In the world menu the page jumps straight to 0, because a step of 35.64 per frame
			// covers one page.
			lnkLevelController.intCurrentSelectionScreen = 0;

			// Move screen towards left
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(-2 * fltHalfScreen * lnkLevelController.intCurrentSelectionScreen, transform.position.y, transform.position.z), 2 * fltHalfScreen);
		}
	}

	private void ScrollScreen(float fltDeltaPosition)
	{
		// Prevent right input not moving camera when reached right boundary
		if(transform.position.x + fltDeltaPosition < fltHalfScreen / 8.0f)
		{
			if(transform.position.x + fltDeltaPosition > -2 * fltHalfScreen * (intAllSelectionScreen - 1) - (fltHalfScreen / 8.0f))
			{
				transform.Translate(fltDeltaPosition, 0, 0);
			}
		}
		
		// Determine which screen user is in
		if(transform.position.x + fltDeltaPosition < -2 * fltHalfScreen * lnkLevelController.intCurrentSelectionScreen - fltHalfScreen)
		{
			if(lnkLevelController.intCurrentSelectionScreen < intAllSelectionScreen - 1)
			{
				lnkLevelController.intCurrentSelectionScreen++;
			}
		}
		
		if(transform.position.x + fltDeltaPosition > -2 * fltHalfScreen * lnkLevelController.intCurrentSelectionScreen + fltHalfScreen)
		{
			if(lnkLevelController.intCurrentSelectionScreen > 0)
			{
				lnkLevelController.intCurrentSelectionScreen--;
			}
		}
	}
}
