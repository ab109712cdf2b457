/*
 * Checks the controller's music choice, the camera's size per screen shape, and the settings
 * buttons and texts. Each test builds its objects with the SceneTest helpers on an emptied engine,
 * then sends Start, Awake and Update messages or clicks in scene order. Results are read back from
 * PlayerPrefs, controller fields, screen values and button textures.
 */
using System;
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest
{
	[Fact]
	public void MenuMusicPlaysOutsideALevelAGameTrackNeverTwiceInARowInsideAndNothingWithSoundOff()
	{
		scrLevelController lnkController = StartGame();
		AudioSource audio = lnkController.audio;
		Assert.Same(lnkController.adcMenuMusic, audio.clip);
		Assert.True(audio.isPlaying);

		lnkController.bolInGame = true;
		AudioClip[] adcGameMusic = { lnkController.adcGameMusic, lnkController.adcGameMusic2, lnkController.adcGameMusic3 };
		// Thirty rounds: stop the track, send Update frames until one plays, then require one of
		// the three game tracks other than the one just heard. The inner loop ends only once a
		// track plays.
		for (int i = 0; i < 30; i++)
		{
			AudioClip adcPrevious = audio.clip;
			audio.Stop();
			while (!audio.isPlaying)
			{
				Send("Update", lnkController);
			}
			Assert.Contains(audio.clip, adcGameMusic);
			Assert.NotSame(adcPrevious, audio.clip);
		}

		// With sound off, one Update frame must stop playback.
		lnkController.bolSettingsSound = false;
		Send("Update", lnkController);
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void CameraKeepsTheWidthSeenAt16By9()
	{
		Camera camera = Make<Camera>();
		camera.gameObject.AddComponent<scrCamera>();
		int[,] intScreens = { { 1920, 1080 }, { 1024, 768 }, { 2560, 1080 } };
		// Size 10 at 16:9 and at wider screens; 4:3 keeps the width, so 10 × (16/9) ÷ (4/3) ≈
		// 13.333.
		float[] fltSizes = { 10, 13.333f, 10 };
		for (int i = 0; i < fltSizes.Length; i++)
		{
			(Screen.width, Screen.height) = (intScreens[i, 0], intScreens[i, 1]);
			// Awake is sent again so the size follows the new screen.
			camera.gameObject.SendMessage("Awake");
			Assert.Equal(fltSizes[i], camera.orthographicSize, 3);
		}
	}

	/// <summary>
	/// Four textures: the on object shows 0 when its setting holds and 1 when not, the off object
	/// shows 3 and 2.
	/// </summary>
	private static scrGUI_SettingsButtonController SettingsButton()
	{
		scrGUI_SettingsButtonController lnkButton = Make<scrGUI_SettingsButtonController>("Untagged", true);
		(lnkButton.objGUI_OnButton, lnkButton.objGUI_OffButton, lnkButton.texOnOff) = (Make<Renderer>().gameObject, Make<Renderer>().gameObject, Textures(4));
		return lnkButton;
	}

	[Fact]
	public void SettingsButtonsStepWithWrapAroundAndTheCentreButtonsApply()
	{
		scrLevelController lnkController = StartGame();
		scrGUI_SettingsButtonController lnkButton = SettingsButton();
		Send("Start", lnkButton);
		Material mtrOn = lnkButton.objGUI_OnButton.renderer.material;
		Material mtrOff = lnkButton.objGUI_OffButton.renderer.material;
		Texture2D[] texOnOff = lnkButton.texOnOff;
		// Sets the action index, then presses and releases at pixel 640, world x = 0.
		void Press(params int[] intIndices)
		{
			foreach (int intIndex in intIndices)
			{
				lnkButton.intButtonIndex = intIndex;
				Click(lnkButton, 640, 640);
			}
		}

		Press(1);
		Assert.Equal((0, false, texOnOff[1], texOnOff[2]), (PlayerPrefs.GetInt("SoundSettings"), lnkController.bolSettingsSound, mtrOn.mainTexture, mtrOff.mainTexture));
		Press(0);
		Assert.Equal((1, true, texOnOff[0], texOnOff[3]), (PlayerPrefs.GetInt("SoundSettings"), lnkController.bolSettingsSound, mtrOn.mainTexture, mtrOff.mainTexture));

		// Index 4 steps quality up, wrapping 2 to 0; index 2 steps down, 0 → 2 → 1; index 3
		// applies it. A pending choice shows texture 1, an applied one texture 0.
		lnkController.intCurrentQuality = 2;
		Press(4);
		Assert.Equal((0, texOnOff[1]), (lnkController.intCurrentQuality, mtrOn.mainTexture));
		Press(2, 2, 3);
		Assert.Equal((1, texOnOff[0]), (QualitySettings.GetQualityLevel(), mtrOn.mainTexture));

		Press(9);
		Assert.False(Screen.fullScreen);
		Press(8);
		Assert.True(Screen.fullScreen);

		// Index 12 steps the pending language to 1 while the manager keeps 0; index 11 stores it,
		// applies it and reloads the settings scene; index 10 steps down, 1 → 0 → 2.
		Press(12);
		Assert.Equal((1, 0), (lnkController.intCurrentLanguage, Camera.main.GetComponent<scrGUI_LanguageManager>().intCurrentLanguage));
		Press(11);
		Assert.Equal((1, 1, "scnSettings"), (PlayerPrefs.GetInt("Language"), Camera.main.GetComponent<scrGUI_LanguageManager>().intCurrentLanguage, Application.loadedLevelName));
		Press(10, 10);
		Assert.Equal(2, lnkController.intCurrentLanguage);

		Press(14);
		Assert.Equal((0, false), (PlayerPrefs.GetInt("VibrationSettings"), lnkController.bolSettingsVibration));
		Press(13);
		Assert.Equal((1, true), (PlayerPrefs.GetInt("VibrationSettings"), lnkController.bolSettingsVibration));

		// Index 5 steps down, wrapping row 0 to 9; index 7 steps up, 9 → 0 → 1 → 2, then 5 gives
		// 1; a 7 and then index 6 apply row 2, a 4:3 screen that also resizes the camera.
		lnkController.intCurrentResolution = 0;
		Press(5);
		Assert.Equal(9, lnkController.intCurrentResolution);
		Press(7, 7, 7, 5);
		Assert.Equal(1, lnkController.intCurrentResolution);
		Press(7, 6);
		Assert.Equal((1024, 768), (Screen.width, Screen.height));
		Assert.Equal(13.333f, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void StartShowsTheStoredStateAndPlatformOnlyButtonsHideThemselves()
	{
		StartGame();
		PlayerPrefs.SetInt("SoundSettings", 0);
		SystemInfo.deviceType = DeviceType.Handheld;
		// Button 0 is PC-only on a handheld, so it hides itself but still shows the stored
		// sound-off state: texture 2 on its off object, none on its on object. Handheld-only
		// button 1 stays until Start runs again on a desktop.
		scrGUI_SettingsButtonController[] lnkButtons = { SettingsButton(), SettingsButton(), SettingsButton() };
		(lnkButtons[0].bolAudio, lnkButtons[0].bolOnlyPCSettings, lnkButtons[1].bolOnlyHandheldSettings, lnkButtons[2].bolFullscreen) = (true, true, true, true);
		Send("Start", lnkButtons);
		Assert.Equal((false, true), (lnkButtons[0].gameObject.activeSelf, lnkButtons[1].gameObject.activeSelf));
		Assert.Same(lnkButtons[0].texOnOff[2], lnkButtons[0].objGUI_OffButton.renderer.material.mainTexture);
		Assert.Null(lnkButtons[0].objGUI_OnButton.renderer.material.mainTexture);
		Assert.Same(lnkButtons[2].texOnOff[2], lnkButtons[2].objGUI_OffButton.renderer.material.mainTexture);

		SystemInfo.deviceType = DeviceType.Desktop;
		Send("Start", lnkButtons[1]);
		Assert.False(lnkButtons[1].gameObject.activeSelf);
	}

	[Fact]
	public void SettingsTextsShowTheirWordThePendingChoicesAndTheStoredStates()
	{
		scrLevelController lnkController = StartGame();
		scrGUI_SettingsGetText[] lnkTexts = { Make<scrGUI_SettingsGetText>(), Make<scrGUI_SettingsGetText>(), Make<scrGUI_SettingsGetText>(), Make<scrGUI_SettingsGetText>() };
		(lnkTexts[0].strRequestID, lnkTexts[1].bolQualityButton, lnkTexts[2].bolResolutionButton) = ("Settings-Language", true, true);
		(lnkTexts[3].strRequestID, lnkTexts[3].bolLanguageButton) = ("Settings-Language", true);
		(lnkController.intCurrentQuality, lnkController.intCurrentLanguage) = (1, 2);
		// After Awake and one Update the texts show their word, the pending quality 1, the current
		// resolution row and the pending language 2.
		Send("Awake", lnkTexts);
		Send("Update", lnkTexts);
		Assert.Equal(new[] { "English", "Normal", "1280 × 720", "Deutsch" }, Array.ConvertAll(lnkTexts, lnk => lnk.GetComponent<TextMesh>().text));

		scrGUI_GetText lnkWords = Make<scrGUI_GetText>();
		lnkWords.bolAutomaticPrint = false;
		scrGUI_SettingsStatus[] lnkStatus = { Make<scrGUI_SettingsStatus>(), Make<scrGUI_SettingsStatus>(), Make<scrGUI_SettingsStatus>() };
		for (int i = 0; i < 3; i++)
		{
			(lnkStatus[i].intSettingIndex, lnkStatus[i].objText) = (i, lnkWords.gameObject);
		}
		Send("Awake", lnkWords);
		Send("Start", lnkWords);
		Send("Awake", lnkStatus);
		PlayerPrefs.SetInt("SoundSettings", 0);
		PlayerPrefs.SetInt("MusicSettings", 1);
		// Status 1 follows SoundSettings and status 2 MusicSettings, as Off or On; a stored change
		// shows on the next Update without another Awake.
		Send("Update", lnkStatus);
		Assert.Equal(new[] { "", "Off", "On" }, Array.ConvertAll(lnkStatus, lnk => lnk.GetComponent<TextMesh>().text));
		PlayerPrefs.SetInt("SoundSettings", 1);
		Send("Update", lnkStatus);
		Assert.Equal("On", lnkStatus[1].GetComponent<TextMesh>().text);
	}
}
