/*
 * Holds game-wide state that survives scene loads. Awake reads settings, screen size and level
 * progress, Start then loads scnMenu, and Update keeps menu or game music playing while sound is
 * on. The settings scripts read and change its public fields, such as the browsed quality,
 * resolution and language indices. Settings reads lnkGUI_LanguageManager, so that field must be
 * set before Settings runs.
 */
using UnityEngine;

public class scrLevelController : MonoBehaviour
{
	public AudioClip adcMenuMusic;
	public AudioClip adcGameMusic;
	public AudioClip adcGameMusic2;
	public AudioClip adcGameMusic3;
	[HideInInspector]
	public int[] intLevels;	// массив уровней (имена-порядковые номера, элементы-состояния прохождения)
	[HideInInspector]
	public int intCurrentLevelIndex;	// номер текущего уровня
	[HideInInspector]
	public bool bolInGame;	// нахождение в игре
	private scrGUI_LanguageManager lnkGUI_LanguageManager;
	public int intAllLevels;	// количество всех уровней
	public int intCurrentSelectionScreen;	// номер текущего интерфейса выбора уровня
	public int intCurrentWorld;	// номер текущего мира
	/// <summary>
	/// Number of valid rows in intResolution: 10, or 11 when VideoInit adds the current screen as
	/// row 10.
	/// </summary>
	public int intMaxResolutionIndex = 10;
	/// <summary>
	/// Only columns 0 (width) and 1 (height) are used.
	/// </summary>
	public int[,] intResolution = new int[11, 11];
	public int intCurrentResolution;
	public int intCurrentLanguage;
	public int intCurrentQuality;
	public bool bolSettingsSound;
	public bool bolSettingsVibration;
	private int intGameMusic;
	private int intPreviousGameMusic;
	
	// Use this for initialization
	private void Awake ()
	{
		DontDestroyOnLoad(this);
		Application.targetFrameRate = 60;
		lnkGUI_LanguageManager = Camera.main.GetComponent<scrGUI_LanguageManager>();
		
		Settings();
		// VideoInit picks the row that matches the current screen size, so this call requests the
		// size already in use.
		Screen.SetResolution(intResolution[intCurrentResolution, 0], intResolution[intCurrentResolution, 1], Screen.fullScreen);
	
		intLevels = new int[intAllLevels];	// создание массива уровней с количеством элементов, равным количеству уровней
		for (int intIndex = 0; intIndex < intAllLevels; intIndex++)	// циклическая проверка уровней
		{
			// Progress keys are level indices as strings; level 3 uses key "3". A missing key is
			// created as 0 and saved at once.
			if (PlayerPrefs.HasKey(intIndex.ToString()))	// если существует состояние прохождения уровня с номером 'intIndex'
			{
				intLevels[intIndex] = PlayerPrefs.GetInt(intIndex.ToString());	// занесение состояния прохождения в массив уровней
			}
			else // если состояние прохождения не найдено
			{
				PlayerPrefs.SetInt(intIndex.ToString(), 0);	// создание состояния прохождения
				intLevels[intIndex] = 0;	// занесение состояния прохождения в массив уровней
				PlayerPrefs.Save();
			}	
		}
	}
	
	private void Start ()
	{
		Application.LoadLevel("scnMenu");	// загрузка интерфейса главного меню
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (bolSettingsSound)
		{
			if (!bolInGame)
			{
				audio.clip = adcMenuMusic;
				if (!audio.isPlaying)
				{
					audio.Stop();
					audio.Play();
				}
			}
			else if (!audio.isPlaying || audio.clip == adcMenuMusic)
				{
					// In game, a new track is chosen when nothing is playing or when the menu clip
					// is still loaded from the menu.
					audio.Stop();
					
					// Integer Random.Range excludes its upper bound, so this gives 1, 2 or 3.
					// Drawing the previous track plays nothing this frame, and because audio stays
					// stopped, the next frame draws again. The first draw always plays, since the
					// previous value starts at 0.
					if ((intGameMusic = Random.Range(1, 4)) != intPreviousGameMusic)
					{
						intPreviousGameMusic = intGameMusic;
						if (intGameMusic == 1)
						{
							audio.clip = adcGameMusic;
						}
						if (intGameMusic == 2)
						{
							audio.clip = adcGameMusic2;
						}
						if (intGameMusic == 3)
						{
							audio.clip = adcGameMusic3;
						}
						audio.Play();
					}
				}
				
			
		}
		else if (audio.isPlaying)
		{
			audio.Stop();
		}
	}
	
	public void Settings()
	{
		// Video
		intCurrentQuality = QualitySettings.GetQualityLevel();
		
		// Language
		intCurrentLanguage = lnkGUI_LanguageManager.intCurrentLanguage;
		
		// Resolution
		VideoInit();
		
		// Sounds
		if (PlayerPrefs.HasKey("SoundSettings"))
		{
			if (PlayerPrefs.GetInt("SoundSettings") == 0)
			{
				bolSettingsSound = false;	// выключение звуков в игре
			}
			else
			{
				bolSettingsSound = true;	// включение звуков в игре
			}
		}
		else
		{
			PlayerPrefs.SetInt("SoundSettings", 1);
			bolSettingsSound = true;	// включение звуков в игре
			PlayerPrefs.Save();
		}
		
		
		// Vibration is read only on handhelds; elsewhere it is forced off, and the stored value is
		// left untouched.
		if (SystemInfo.deviceType == DeviceType.Handheld)
		{
			// Vibration
			if (PlayerPrefs.HasKey("VibrationSettings"))
			{
				if (PlayerPrefs.GetInt("VibrationSettings") == 0)
				{
					bolSettingsVibration = false;	// выключение вибрации в игре
				}
				else
				{
					bolSettingsVibration = true;	// включение вибрации в игре
				}
			}
			else
			{
				PlayerPrefs.SetInt("VibrationSettings", 1);
				bolSettingsVibration = true;	// включение вибрации в игре
				PlayerPrefs.Save();
			}
		}
		else
		{
			bolSettingsVibration = false;
		}
	}
	
	private void VideoInit()
	{
		// Reset to 10 on every call, so a row 10 added earlier drops out unless the screen still
		// matches no fixed row.
		intMaxResolutionIndex = 10;
		intResolution[0, 0] = 854;
		intResolution[0, 1] = 480;
		intResolution[1, 0] = 1024;
		intResolution[1, 1] = 576;
		intResolution[2, 0] = 1024;
		intResolution[2, 1] = 768;
		intResolution[3, 0] = 1280;
		intResolution[3, 1] = 720;
		intResolution[4, 0] = 1280;
		intResolution[4, 1] = 768;
		intResolution[5, 0] = 1280;
		intResolution[5, 1] = 960;
		intResolution[6, 0] = 1366;
		intResolution[6, 1] = 768;
		intResolution[7, 0] = 1440;
		intResolution[7, 1] = 900;
		intResolution[8, 0] = 1600;
		intResolution[8, 1] = 900;
		intResolution[9, 0] = 1920;
		intResolution[9, 1] = 1080;
		
		// Matches exact width and height: a 1366×768 screen picks row 6, while 1280×800 matches
		// none and becomes row 10.
		if (Screen.width == intResolution[0, 0] && Screen.height == intResolution[0, 1])
		{
			intCurrentResolution = 0;
		}
		else if (Screen.width == intResolution[1, 0] && Screen.height == intResolution[1, 1])
		{
			intCurrentResolution = 1;
		}
		else if (Screen.width == intResolution[2, 0] && Screen.height == intResolution[2, 1])
		{
			intCurrentResolution = 2;
		}
		else if (Screen.width == intResolution[3, 0] && Screen.height == intResolution[3, 1])
		{
			intCurrentResolution = 3;
		}
		else if (Screen.width == intResolution[4, 0] && Screen.height == intResolution[4, 1])
		{
			intCurrentResolution = 4;
		}
		else if (Screen.width == intResolution[5, 0] && Screen.height == intResolution[5, 1])
		{
			intCurrentResolution = 5;
		}
		else if (Screen.width == intResolution[6, 0] && Screen.height == intResolution[6, 1])
		{
			intCurrentResolution = 6;
		}
		else if (Screen.width == intResolution[7, 0] && Screen.height == intResolution[7, 1])
		{
			intCurrentResolution = 7;
		}
		else if (Screen.width == intResolution[8, 0] && Screen.height == intResolution[8, 1])
		{
			intCurrentResolution = 8;
		}
		else if (Screen.width == intResolution[9, 0] && Screen.height == intResolution[9, 1])
		{
			intCurrentResolution = 9;
		}
		else
		{
			intResolution[10, 0] = Screen.width;
			intResolution[10, 1] = Screen.height;
			intCurrentResolution = 10;
			intMaxResolutionIndex = 11;
		}
	}
}
