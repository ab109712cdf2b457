/*
 * Checks what the controller does on a first start and with stored PlayerPrefs: language, sound,
 * vibration, resolution rows and level progress, all read or stored before the menu scene is asked
 * for.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests : SceneTest
{
	[Fact]
	public void FirstStartStoresTheSystemLanguageSoundAndProgressThenAsksForTheMenu()
	{
		// A German system language with no stored pref becomes language 2 of three and is stored.
		Application.systemLanguage = SystemLanguage.German;
		scrLevelController lnkController = StartGame();

		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(2, lnkController.intCurrentLanguage);
		Assert.Equal(3, Camera.main.GetComponent<scrGUI_LanguageManager>().lstLanguages.Count);
		Assert.True(lnkController.bolSettingsSound);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundSettings"));
		Assert.False(lnkController.bolSettingsVibration);
		// Row 3 of 10 rows is the 1280 × 720 screen the start leaves set.
		Assert.Equal((3, 10), (lnkController.intCurrentResolution, lnkController.intMaxResolutionIndex));
		Assert.Equal((1280, 720), (Screen.width, Screen.height));
		// Ten levels start at 0 and are stored under keys from "0" to "9".
		Assert.Equal(new int[10], lnkController.intLevels);
		Assert.True(PlayerPrefs.HasKey("0") && PlayerPrefs.HasKey("9"));
		Assert.Equal("scnMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoredPrefsWinAndVibrationIsReadOnHandheld()
	{
		Application.systemLanguage = SystemLanguage.German;
		// Stored language and sound win over the system values; on a handheld, vibration is read
		// and stored as on.
		SystemInfo.deviceType = DeviceType.Handheld;
		PlayerPrefs.SetInt("Language", 1);
		PlayerPrefs.SetInt("SoundSettings", 0);
		PlayerPrefs.SetInt("1", 1);
		scrLevelController lnkController = StartGame();

		Assert.Equal(1, lnkController.intCurrentLanguage);
		Assert.False(lnkController.bolSettingsSound);
		Assert.True(lnkController.bolSettingsVibration);
		Assert.Equal(1, PlayerPrefs.GetInt("VibrationSettings"));
		Assert.Equal(1, lnkController.intLevels.Sum());
		Assert.Equal(1, lnkController.intLevels[1]);
	}

	[Fact]
	public void ScreenSizeNotInTheListBecomesRow10Of11()
	{
		// A 1000 × 700 screen missing from the ten rows is appended as row 10, raising the row
		// count to 11.
		Screen.width = 1000;
		Screen.height = 700;
		scrLevelController lnkController = StartGame();

		Assert.Equal((10, 11), (lnkController.intCurrentResolution, lnkController.intMaxResolutionIndex));
		Assert.Equal((1000, 700), (lnkController.intResolution[10, 0], lnkController.intResolution[10, 1]));
	}
}
