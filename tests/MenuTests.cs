/*
 * Checks the menu scripts against the engine's state: texts and images chosen by the current
 * language, buttons that fire only on a still click or tap, the command each button index runs,
 * the menu animation, world and page scrolling, level icons and the end-of-level screen. Each test
 * builds its objects through the SceneTest helpers, most after StartGame. It sets the mouse,
 * touches and Time.time by hand, sends the engine's messages itself and then checks what the
 * scripts changed.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void TextsAndImagesFollowTheCurrentLanguage()
	{
		StartGame();
		scrGUI_LanguageManager lnkLanguageManager = Camera.main.GetComponent<scrGUI_LanguageManager>();
		scrGUI_GetText lnkText = Make<scrGUI_GetText>();
		// Text already in the mesh is kept as a prefix: "Sound: " plus the English word gives
		// "Sound: On".
		lnkText.GetComponent<TextMesh>().text = "Sound: ";
		lnkText.strRequestID = "Settings-On";
		Send("Awake", lnkText);
		Send("Start", lnkText);
		Assert.Equal("Sound: On", lnkText.GetComponent<TextMesh>().text);
		// An unknown ID gives null, and language 2 gives the German word for the same ID.
		Assert.Null(lnkText.GetText("Unknown"));
		lnkLanguageManager.intCurrentLanguage = 2;
		Assert.Equal("An", lnkText.GetText("Settings-On"));

		lnkLanguageManager.intCurrentLanguage = 1;
		scrGUI_GetImage lnkImage = Make<scrGUI_GetImage>();
		lnkImage.texLanguage = Textures(3);
		lnkImage.fltCorrection = new[] { 1, 2, 3f };
		lnkImage.fltPositionCorrection = new[] { 0.5f, 1.5f, 2.5f };
		Send("Awake", lnkImage);
		Assert.Same(lnkImage.texLanguage[1], lnkImage.renderer.material.mainTexture);
		// Language 1 picks texLanguage[1], scales the image by fltCorrection[1] = 2, and moves it
		// to -fltPositionCorrection[1] = -1.5.
		Assert.Equal((2, -1.5f), (lnkImage.transform.localScale.x, lnkImage.transform.position.x));

		// A text in a scene whose manager has not started yet prints once the words are filled.
		GameObject.ClearScene();
		scrGUI_LanguageManager lnkNewManager = Make<Camera>("MainCamera").gameObject.AddComponent<scrGUI_LanguageManager>();
		lnkNewManager.txtDictionary = lnkLanguageManager.txtDictionary;
		lnkText = Make<scrGUI_GetText>();
		lnkText.strRequestID = "Settings-On";
		// The text gets Awake before its manager and Start after the manager's Start, and it still
		// prints the word.
		Send("Awake", lnkText, lnkNewManager);
		Send("Start", lnkNewManager, lnkText);
		Assert.Equal("On", lnkText.GetComponent<TextMesh>().text);
	}

	/// <summary>
	/// Places a component, made with the same flag as the clicked objects, fltX units right of the
	/// screen's centre; the tests reach x 5 with 640 + 5 * 36 pixels.
	/// </summary>
	private static T Clickable<T>(float fltX) where T : Component, new()
	{
		T lnk = Make<T>("Untagged", true);
		lnk.transform.position = new Vector3(fltX, 0, 0);
		return lnk;
	}

	[Fact]
	public void AButtonFiresOnlyOnAStillClickOrTapThatStartsOnIt()
	{
		scrLevelController lnkController = StartGame();
		scrGUI_ButtonController lnkButton = Clickable<scrGUI_ButtonController>(0);
		lnkButton.intButtonIndex = 2;
		Send("Start", lnkButton);
		// Quality level 2 is read back into intCurrentQuality when the button fires.
		QualitySettings.SetQualityLevel(2, true);

		// A click that moves by one pixel and a click 60 pixels off the button both leave scnMenu,
		// the scene StartGame asked for.
		Click(lnkButton, 640, 641);
		Click(lnkButton, 700, 700);
		Assert.Equal("scnMenu", Application.loadedLevelName);
		Click(lnkButton, 640, 640);
		Assert.Equal("scnSettings", Application.loadedLevelName);
		Assert.Equal(2, lnkController.intCurrentQuality);

		SystemInfo.deviceType = DeviceType.Handheld;
		Application.loadedLevelName = null;
		// A tap allows a little movement: a tap that ends at 641.5 still fires, and one that ends
		// at 642 does not.
		Tap(lnkButton, 640, 642);
		Assert.Null(Application.loadedLevelName);
		Tap(lnkButton, 640, 641.5f);
		Assert.Equal("scnSettings", Application.loadedLevelName);
	}

	[Fact]
	public void EachButtonIndexRunsItsCommandAndAPulsingButtonGrowsThenShrinks()
	{
		scrLevelController lnkController = StartGame();
		scrGUI_ButtonController lnkButton = Clickable<scrGUI_ButtonController>(0);
		lnkButton.bolPulseAnimation = true;
		Send("Start", lnkButton);

		// For each index the arrays give the scene loaded by name and the level loaded by number
		// (5 reloads the current level 3, 6 loads level 4). They also give the world that is set;
		// game mode is left only at index 3, the menu, and a quit is asked only at index 4.
		string[] strScenes = { "scnLevelSelection", "scnCredits", "scnSettings", "scnMenu", null, null, null, "scnLevelSelection", "scnEasterEgg" };
		int[] intLevels = { -1, -1, -1, -1, -1, 3, 4, -1, -1 };
		int[] intWorlds = { 1, 3, 1, 1, 1, 1, 1, 0, 1 };
		for (int i = 0; i < strScenes.Length; i++)
		{
			(lnkController.intCurrentLevelIndex, lnkController.intCurrentWorld, lnkController.bolInGame) = (3, 1, true);
			(Application.loadedLevelName, Application.loadedLevel, Application.quitRequested) = (null, -1, false);
			lnkButton.intButtonIndex = i;
			Click(lnkButton, 640, 640);
			Assert.Equal((strScenes[i], intLevels[i], intWorlds[i], i != 3, i == 4), (Application.loadedLevelName, Application.loadedLevel, lnkController.intCurrentWorld, lnkController.bolInGame, Application.quitRequested));
		}

		// The pulse grows the button by 0.001 at 0.5 s and brings it back by 0.8 s.
		float fltSize = lnkButton.transform.localScale.x;
		Time.time = 0.5f;
		Send("Update", lnkButton);
		Assert.Equal(fltSize + 0.001f, lnkButton.transform.localScale.x, 5);
		Time.time = 0.8f;
		Send("Update", lnkButton);
		Assert.Equal(fltSize, lnkButton.transform.localScale.x, 5);
	}

	[Fact]
	public void MenuAnimationShowsTheNextOfSixFramesEvery30Milliseconds()
	{
		scrGUI_MenuAnimation lnkAnimation = Make<scrGUI_MenuAnimation>();
		lnkAnimation.texMenu = Textures(6);
		// Each step moves time on by 31 ms. Sending FixedUpdate twice at one time still advances
		// one frame, and the frame wraps back to the first texture after the sixth.
		for (int i = 1; i <= 7; i++)
		{
			Time.time = 0.031f * i;
			Send("FixedUpdate", lnkAnimation);
			Send("FixedUpdate", lnkAnimation);
			Assert.Same(lnkAnimation.texMenu[i % 6], lnkAnimation.renderer.material.mainTexture);
		}
	}

	[Fact]
	public void WorldButtonsEnterAndLeaveAWorldAndTheSceneryRisesWithIt()
	{
		scrLevelController lnkController = StartGame();
		GameObject objContainer = Make<Renderer>().gameObject;
		scrGUI_WorldButtonController lnkEnter = Clickable<scrGUI_WorldButtonController>(0);
		scrGUI_WorldButtonController lnkLeave = Clickable<scrGUI_WorldButtonController>(5);
		(lnkEnter.objWorldContainer, lnkEnter.intWorldIndex) = (objContainer, 1);
		(lnkLeave.objWorldContainer, lnkLeave.intWorldIndex, lnkLeave.intButtonIndex) = (objContainer, 1, 1);
		Send("Start", lnkEnter, lnkLeave);
		lnkController.intCurrentSelectionScreen = 2;

		Click(lnkEnter, 640, 640);
		// Entering world 1 resets the page to 0 and lifts the container to y 40; leaving sets
		// world 0 and drops it back to 0.
		Assert.Equal((1, 0, 40f), (lnkController.intCurrentWorld, lnkController.intCurrentSelectionScreen, objContainer.transform.position.y));
		Click(lnkLeave, 640 + 5 * 36, 640 + 5 * 36);
		Assert.Equal((0, 0f), (lnkController.intCurrentWorld, objContainer.transform.position.y));

		lnkController.intCurrentWorld = 2;
		scrWorldController lnkScenery = Make<scrWorldController>();
		Send("Start", lnkScenery);
		// The scenery starts 40 units up for each world: world 2 gives 80.
		Assert.Equal(80, lnkScenery.transform.position.y);
	}

	[Fact]
	public void DragsScrollThePagesWithinBoundsAndReleasedTheySlideToTheCurrentPage()
	{
		scrLevelController lnkController = StartGame();
		lnkController.intCurrentWorld = 1;
		scrGUI_LevelScroll lnkScroll = Make<scrGUI_LevelScroll>();
		(lnkScroll.intAllSelectionScreen, lnkScroll.intWorldSelectionScreen) = (3, 1);
		scrGUI_ScreenIndicator[] lnkIndicators = { Make<scrGUI_ScreenIndicator>(), Make<scrGUI_ScreenIndicator>(), Make<scrGUI_ScreenIndicator>() };
		for (int i = 0; i < 3; i++)
		{
			(lnkIndicators[i].intIndicatorIndex, lnkIndicators[i].mtrIndicatorOn, lnkIndicators[i].mtrIndicatorOff) = (i, new Material(), new Material());
		}
		Input.mousePosition = new Vector3(640, 360, 0);
		Send("Awake", lnkScroll);
		Send("Awake", lnkIndicators);
		Send("Start", lnkScroll);

		// Dragging right from the starting pointer at 640 is held at the first page, x 0. Dragging
		// back 160 pixels moves the pages to -20, which makes page 1 the current page.
		Input.mouseButton = true;
		float[] fltMouseX = { 800, 640 };
		float[] fltPageX = { 0, -20 };
		for (int i = 0; i < 2; i++)
		{
			Input.mousePosition = new Vector3(fltMouseX[i], 360, 0);
			Send("Update", lnkScroll);
			Assert.Equal(fltPageX[i], lnkScroll.transform.position.x, 4);
		}
		Assert.Equal(1, lnkController.intCurrentSelectionScreen);
		Send("Update", lnkIndicators);
		// Only the indicator whose index matches the current page shows its on material.
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(lnkIndicators, lnk => lnk.renderer.material == lnk.mtrIndicatorOn));

		// Released, the pages slide from -20 to -20.75 in one frame, and a handheld drag of -8
		// pixels moves them a further -2.
		Input.mouseButton = false;
		Send("Update", lnkScroll);
		Assert.Equal(-20.75f, lnkScroll.transform.position.x, 4);
		SystemInfo.deviceType = DeviceType.Handheld;
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-8, 0) } };
		Send("Update", lnkScroll);
		Assert.Equal(-22.75f, lnkScroll.transform.position.x, 4);
		(SystemInfo.deviceType, Input.touches) = (DeviceType.Desktop, new Touch[0]);

		lnkController.intCurrentSelectionScreen = 2;
		// On the last page, at -71.28, a drag to the left leaves the pages where they are.
		lnkScroll.transform.position = new Vector3(-71.28f, 0, 0);
		Input.mouseButton = true;
		Input.mousePosition = new Vector3(320, 360, 0);
		Send("Update", lnkScroll);
		Assert.Equal(-71.28f, lnkScroll.transform.position.x, 4);

		// Leaving the world sends the current page back to 0, and a credits scroll does the same
		// in its Awake.
		lnkController.intCurrentWorld = 0;
		Send("Update", lnkScroll);
		Assert.Equal(0, lnkController.intCurrentSelectionScreen);

		lnkController.intCurrentSelectionScreen = 5;
		scrGUI_LevelScroll lnkCredits = Make<scrGUI_LevelScroll>();
		(lnkCredits.intAllSelectionScreen, lnkCredits.bolCredits) = (3, true);
		Send("Awake", lnkCredits);
		Assert.Equal(0, lnkController.intCurrentSelectionScreen);
	}

	[Fact]
	public void LevelIconsShowProgressAndAClickOpensTheLevel()
	{
		// Setting the key "0" before StartGame marks the level at index 1 as finished, while the
		// icon for index 2 shows as unfinished.
		PlayerPrefs.SetInt("0", 1);
		scrLevelController lnkController = StartGame();
		scrGUI_LevelIcon[] lnkIcons = { Clickable<scrGUI_LevelIcon>(0), Clickable<scrGUI_LevelIcon>(5) };
		for (int i = 0; i < 2; i++)
		{
			(lnkIcons[i].intLevelIndex, lnkIcons[i].mtrLevelFinished, lnkIcons[i].mtrLevelUnfinished) = (i + 1, new Material(), new Material());
		}
		Send("Start", lnkIcons);
		Assert.Same(lnkIcons[0].mtrLevelFinished, lnkIcons[0].renderer.material);
		Assert.Same(lnkIcons[1].mtrLevelUnfinished, lnkIcons[1].renderer.material);

		// Clicking the second icon sets the current level index to 2 and loads level 2 by number.
		Click(lnkIcons[1], 640 + 5 * 36, 640 + 5 * 36);
		Assert.Equal((2, 2), (lnkController.intCurrentLevelIndex, Application.loadedLevel));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EndScreenShowsTheOutcomeAndHidesTheTutorialOnceInPlace(bool bolCompleted)
	{
		StartGame();
		scrFireflyController lnkFirefly = Make<scrFireflyController>("tagFirefly");
		scrGUIController lnkGUI = Make<scrGUIController>("tagGUI");
		lnkGUI.gameObject.AddComponent<scrGUI_GetText>().bolAutomaticPrint = false;
		lnkGUI.objGUIEnd_Image = Make<Renderer>().gameObject;
		(lnkGUI.objGUIEnd_NextLevelButton, lnkGUI.objGUIEnd_RestartButton, lnkGUI.objGUI_TutorialContainer) = (Make<Renderer>().gameObject, Make<Renderer>().gameObject, Make<Renderer>().gameObject);
		(lnkGUI.objGUIEnd_Text1, lnkGUI.objGUIEnd_Text2) = (Make<TextMesh>().gameObject, Make<TextMesh>().gameObject);
		(lnkGUI.mtrLevelCompleted, lnkGUI.mtrLevelFailed) = (new Material(), new Material());
		(lnkGUI.strLevelCompleted, lnkGUI.strLevelFailed1, lnkGUI.strLevelFailed2) = ("GUI-LevelCompleted", "GUI-LevelFailed1", "GUI-LevelFailed2");
		lnkGUI.bolTutorial = true;
		lnkGUI.transform.position = new Vector3(0, 0, -41);
		Send("Awake", lnkGUI);
		Send("Start", lnkGUI);
		(lnkFirefly.bolLevelCompleted, lnkFirefly.bolFireflyDead) = (bolCompleted, !bolCompleted);

		// The outcome picks the image, the English end texts, and which of the next-level and
		// restart buttons is active.
		Send("Update", lnkGUI);
		Assert.Same(bolCompleted ? lnkGUI.mtrLevelCompleted : lnkGUI.mtrLevelFailed, lnkGUI.objGUIEnd_Image.renderer.material);
		Assert.Equal(bolCompleted ? "Level completed!" : "Level failed!", lnkGUI.objGUIEnd_Text1.GetComponent<TextMesh>().text);
		Assert.Equal(bolCompleted ? "" : "Try again.", lnkGUI.objGUIEnd_Text2.GetComponent<TextMesh>().text);
		Assert.Equal((bolCompleted, !bolCompleted), (lnkGUI.objGUIEnd_NextLevelButton.activeSelf, lnkGUI.objGUIEnd_RestartButton.activeSelf));
		Assert.True(lnkGUI.objGUI_TutorialContainer.activeSelf);
		// The tutorial stays while the GUI is at z -41 and is hidden once the GUI reaches -11.
		lnkGUI.transform.position = new Vector3(0, 0, -11);
		Send("Update", lnkGUI);
		Assert.False(lnkGUI.objGUI_TutorialContainer.activeSelf);
	}
}
