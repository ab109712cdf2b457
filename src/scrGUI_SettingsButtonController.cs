/*
 * Turns one clickable settings control into an action. Each frame, Update watches the first touch
 * on handhelds or the left mouse button on desktops, and Interact raycasts the press point.
 * ButtonCommand runs the action picked by intButtonIndex only when the press began on this object
 * and the release lands near the same spot. Actions change the shared scrLevelController's fields,
 * PlayerPrefs, or Unity's quality and screen settings. Start paints the On or Off button from the
 * current state, and ButtonCommand repaints the buttons after each action.
 */
using UnityEngine;

public class scrGUI_SettingsButtonController : MonoBehaviour
{
	public GameObject objGUI_OnButton;
	public GameObject objGUI_OffButton;
	/// <summary>
	/// Slots 0 and 1 go to objGUI_OnButton and slots 2 and 3 to objGUI_OffButton; the button
	/// matching the current state gets slot 0 or 2, the other gets 1 or 3.
	/// </summary>
	public Texture2D[] texOnOff = new Texture2D[4];
	private GameObject objLevelController;
	private GameObject objCamera;
	private scrLevelController lnkLevelController;
	private scrCamera lnkCamera;
	private scrGUI_LanguageManager lnkGUI_LanguageManager;
	public int intButtonIndex; // 0-Sounds_On, 1-Sounds_Off, 2-Quality_Left, 3-Quality_Center, 4-Quality_Right, 5-Resolution_Left, 6-Resolution_Center, 7-Resolution_Right, 8-Fullscreen_On, 9-Fullscreen_Off, 10-Language_Left, 11-Language_Center, 12-Language_Right, 13-Vibration_On, 14-Vibration_Off
	public bool bolOnlyPCSettings;
	public bool bolOnlyHandheldSettings;
	public bool bolAudio;
	public bool bolFullscreen;
	public bool bolVibration;
	private float fltMousePositionX;
	private float fltMousePositionY;
	/// <summary>
	/// Set only when a press begins on this object, so a press that starts elsewhere and is
	/// released here does nothing.
	/// </summary>
	private bool bolInteract;
	
	// Use this for initialization
	void Start ()
	{
		// Deactivating does not leave Start, so the lookups and painting below still run once.
		if (bolOnlyPCSettings && SystemInfo.deviceType == DeviceType.Handheld)
		{
			gameObject.SetActive(false);
		}
		
		if (bolOnlyHandheldSettings && SystemInfo.deviceType == DeviceType.Desktop)
		{
			gameObject.SetActive(false);
		}
		
		// Both lookups need objects tagged tagController and MainCamera; if either is absent, the
		// GetComponent call on null throws.
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
		objCamera = GameObject.FindGameObjectWithTag("MainCamera");
		lnkCamera = objCamera.GetComponent<scrCamera>();
		lnkGUI_LanguageManager = Camera.main.GetComponent<scrGUI_LanguageManager>();
		
		if (bolAudio)
		{
			// A missing SoundSettings key counts as on, which matches the default that
			// scrLevelController.Settings writes.
			if (PlayerPrefs.GetInt("SoundSettings", 1) == 1)
			{
				objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			}
			else
			{
				objGUI_OffButton.renderer.material.mainTexture = texOnOff[2];
			}
		}
		if (bolFullscreen)
		{
			// Fullscreen is read live from Screen, and this script never stores it.
			if (Screen.fullScreen)
			{
				objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			}
			else
			{
				objGUI_OffButton.renderer.material.mainTexture = texOnOff[2];
			}
		}
		if (bolVibration)
		{
			// Reads the controller's flag, which scrLevelController.Settings forces to false on
			// devices that are not handhelds.
			if (lnkLevelController.bolSettingsVibration)
			{
				objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			}
			else
			{
				objGUI_OffButton.renderer.material.mainTexture = texOnOff[2];
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount > 0)	// взаимодействие для касаний
		{
			Touch touch = Input.GetTouch(0);
		
			if (touch.phase == TouchPhase.Began)	// если начало касания
			{
				fltMousePositionX = Input.GetTouch(0).position.x;	// запись начальной X-координаты
				fltMousePositionY = Input.GetTouch(0).position.y;	// запись начальной Y-координаты
			
				// Interact needs this object's collider to be the first one hit; any collider in
				// front makes it return false.
				if (Interact(fltMousePositionX, fltMousePositionY))	// если касание с объектом
				{
					bolInteract = true;	// взаимодействие
				}
			}
		
			if (Input.GetTouch(0).phase == TouchPhase.Ended)	// если конец касания
			{
				// Touch releases allow drift under 2 pixels per axis, through Tolerate: a press at
				// x 100 released at 101.5 counts, but released at 102 it does not.
				if (Tolerate(fltMousePositionX, Input.GetTouch(0).position.x))	// если допуск по X-координате
				{
					if (Tolerate(fltMousePositionY, Input.GetTouch(0).position.y))	// если допуск по Y-координате
					{
						if (bolInteract) // если взаимодействие
						{
							ButtonCommand(intButtonIndex);	// вызов метода для соответствующего интерактивного объекта
						}
					}	
				}
				// Cleared on every release, whether or not the command ran, so each tap is judged
				// on its own press.
				bolInteract = false;	// останов
			}
		}
	
		if (SystemInfo.deviceType == DeviceType.Desktop)	// взаимодействие для кликов
		{
			if (Input.GetMouseButtonDown(0))	// если начало клика
			{
				fltMousePositionX = Input.mousePosition.x;	// запись начальной X-координаты
				fltMousePositionY = Input.mousePosition.y;	// запись начальной Y-координаты
			
				if (Interact(fltMousePositionX, fltMousePositionY))	// если клик с объектом
				{
					bolInteract = true;	// взаимодействие
				}
			}
		
			if (Input.GetMouseButtonUp(0))	// если конец клика
			{
				// Mouse releases need exact equality with the press position, so any cursor
				// movement during the click cancels it.
				if (fltMousePositionX == Input.mousePosition.x)	// если совпадение X-координаты
				{
					if (fltMousePositionY == Input.mousePosition.y)	// если совпадение Y-координаты
					{
						if (bolInteract) // если взаимодействие
						{
							ButtonCommand(intButtonIndex);	// вызов метода для соответствующего интерактивного объекта
						}
					}	
				}
				bolInteract = false;	// останов
			}
		}
	}
	
	private void ButtonCommand(int intIndex)	// 0-Sounds_On, 1-Sounds_Off, 2-Quality_Left, 3-Quality_Center, 4-Quality_Right, 5-Resolution_Left, 6-Resolution_Center, 7-Resolution_Right, 8-Fullscreen_On, 9-Fullscreen_Off, 10-Language_Left, 11-Language_Center, 12-Language_Right, 13-Vibration_On, 14-Vibration_Off
	{
		switch (intIndex)
		{
		case 0:	// 0-Sounds_On
			PlayerPrefs.SetInt("SoundSettings", 1);
			lnkLevelController.bolSettingsSound = true;
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			objGUI_OffButton.renderer.material.mainTexture = texOnOff[3];
			PlayerPrefs.Save();
			break;
		case 1:	// 1-Sounds_Off
			PlayerPrefs.SetInt("SoundSettings", 0);
			lnkLevelController.bolSettingsSound = false;
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			objGUI_OffButton.renderer.material.mainTexture = texOnOff[2];
			PlayerPrefs.Save();
			break;	
		case 2:	// 2-Quality_Left
		// Left and right only browse. They cycle the controller's index and give the On button
		// texture 1, and nothing is applied until the centre case runs. Quality wraps within 0..2,
		// so left from 0 gives 2.
		if (lnkLevelController.intCurrentQuality > 0)
			{
				lnkLevelController.intCurrentQuality--;
			}
			else
			{
				lnkLevelController.intCurrentQuality = 2;
			}
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			break;
		case 3:	// 3-Quality_Center
			// Applies the browsed index as Unity's quality level; true also applies the expensive
			// changes.
			QualitySettings.SetQualityLevel(lnkLevelController.intCurrentQuality, true);
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			break;	
		case 4:	// 4-Quality_Right
			if (lnkLevelController.intCurrentQuality < 2)
			{
				lnkLevelController.intCurrentQuality++;
			}
			else
			{
				lnkLevelController.intCurrentQuality = 0;
			}
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			break;
		case 5:	// 5-Resolution_Left
			if (lnkLevelController.intCurrentResolution > 0)
			{
				lnkLevelController.intCurrentResolution--;
			}
			else
			{
				// Wraps over intMaxResolutionIndex rows. With the 10 fixed rows, left from 0 gives
				// 9. When VideoInit has added the current screen as row 10, the limit is 11 and
				// left from 0 gives 10.
				lnkLevelController.intCurrentResolution = lnkLevelController.intMaxResolutionIndex - 1;
			}
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			break;
		case 6:	// 6-Resolution_Center
			// Column 0 of a row is the width and column 1 the height; the current fullscreen flag
			// is kept.
			Screen.SetResolution(lnkLevelController.intResolution[lnkLevelController.intCurrentResolution, 0], lnkLevelController.intResolution[lnkLevelController.intCurrentResolution, 1], Screen.fullScreen);
			// Calls the camera script's Awake again, directly, after the resolution request.
			lnkCamera.Awake();
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			break;
		case 7:	// 7-Resolution_Right
			if (lnkLevelController.intCurrentResolution < lnkLevelController.intMaxResolutionIndex - 1)
			{
				lnkLevelController.intCurrentResolution++;
			}
			else
			{
				lnkLevelController.intCurrentResolution = 0;
			}
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			break;
		case 8:	// 8-Fullscreen_On
			// Keeps the current width and height and changes only the fullscreen flag.
			Screen.SetResolution(Screen.width, Screen.height, true);
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			objGUI_OffButton.renderer.material.mainTexture = texOnOff[3];
			break;
		case 9:	// 9-Fullscreen_Off
			Screen.SetResolution(Screen.width, Screen.height, false);
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			objGUI_OffButton.renderer.material.mainTexture = texOnOff[2];
			break;
		case 10:	// 10-Language_Left
			if (lnkLevelController.intCurrentLanguage > 0)
			{
				lnkLevelController.intCurrentLanguage--;
			}
			else
			{
				lnkLevelController.intCurrentLanguage = 2;
			}
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			break;
		case 11:	// 11-Language_Center
			// Commits the browsed language: it is stored in PlayerPrefs and copied into the
			// language manager, which scrGUI_SettingsGetText reads for every label that is not a
			// language button.
			PlayerPrefs.SetInt("Language", lnkLevelController.intCurrentLanguage);
			lnkGUI_LanguageManager.intCurrentLanguage = lnkLevelController.intCurrentLanguage;
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			PlayerPrefs.Save();
			// Loading scnSettings rebuilds the scene. The level controller survives because its
			// Awake calls DontDestroyOnLoad, so the values held there carry over.
			Application.LoadLevel("scnSettings");
			break;
		case 12:	// 12-Language_Right
			if (lnkLevelController.intCurrentLanguage < 2)
			{
				lnkLevelController.intCurrentLanguage++;
			}
			else
			{
				lnkLevelController.intCurrentLanguage = 0;
			}
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			break;	
		case 13:	// 13-Vibration_On
			PlayerPrefs.SetInt("VibrationSettings", 1);
			lnkLevelController.bolSettingsVibration = true;
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[0];
			objGUI_OffButton.renderer.material.mainTexture = texOnOff[3];
			PlayerPrefs.Save();
			break;
		case 14:	// 14-Vibration_Off
			PlayerPrefs.SetInt("VibrationSettings", 0);
			lnkLevelController.bolSettingsVibration = false;
			objGUI_OnButton.renderer.material.mainTexture = texOnOff[1];
			objGUI_OffButton.renderer.material.mainTexture = texOnOff[2];
			PlayerPrefs.Save();
			break;	
		}
	}
	
	// взаимодействие
	private bool Interact(float fltInputCoordianteX, float fltInputCoordinateY)
	{
		// The screen point becomes a ray from the main camera, and Physics.Raycast reports only
		// the nearest collider it hits.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(fltInputCoordianteX, fltInputCoordinateY, 0));
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit))	
		{
			if (hit.transform.gameObject == gameObject)	// если инициатор касания - данный объект
			{
				return true;	// взаимодействие
			}
		}
		return false;	// без взаимодействия
	}
	
	// допуск
	private bool Tolerate(float fltInputCoordinate1, float fltInputCoordinate2)
	{
		float fltTolerance = 2f;	// допуск
		
		// Both one-sided differences must be below 2, which is the same as the absolute difference
		// being below 2; a difference of exactly 2 fails.
		if (fltInputCoordinate1 - fltInputCoordinate2 < fltTolerance)	// если разница координат меньше допуска
		{
			if (fltInputCoordinate2 - fltInputCoordinate1 < fltTolerance)	// если обратная разница координат меньше допуска
			{
				return true;	// нахождение в допуске
			}
		}
		return false;	// вне допуска
	}
}
