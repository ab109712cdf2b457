// The start: builds the first scene as the engine would (the main camera and the level controller),
// sends Awake, Start and one Update, and prints the start-up state.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Camera.main finds its camera by the MainCamera tag, so scripts that read Camera.main get this
// object.
GameObject objCamera = new GameObject("Main Camera") { tag = "MainCamera" };
Camera camera = objCamera.AddComponent<Camera>();
objCamera.AddComponent<scrCamera>();
scrGUI_LanguageManager lnkLanguageManager = objCamera.AddComponent<scrGUI_LanguageManager>();
// The words come from Dictionary.xml beside the built program; File.ReadAllText throws if that
// file is missing, and that happens before any message is sent.
lnkLanguageManager.txtDictionary = new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Dictionary.xml")) };

GameObject objController = new GameObject("Level Controller") { tag = "tagController" };
objController.AddComponent<AudioSource>();
scrLevelController lnkLevelController = objController.AddComponent<scrLevelController>();
lnkLevelController.intAllLevels = 10;
lnkLevelController.adcMenuMusic = new AudioClip();
lnkLevelController.adcGameMusic = new AudioClip();
lnkLevelController.adcGameMusic2 = new AudioClip();
lnkLevelController.adcGameMusic3 = new AudioClip();

// Awake goes to both objects before Start goes to either, as the engine orders them, so each Start
// can use what the other object's Awake set up.
foreach (string strMessage in new[] { "Awake", "Start" })
{
	objCamera.SendMessage(strMessage);
	objController.SendMessage(strMessage);
}
objController.SendMessage("Update");

int intRow = lnkLevelController.intCurrentResolution;
Console.WriteLine($"scene asked for: {Application.loadedLevelName}");
Console.WriteLine($"language: {lnkLanguageManager.intCurrentLanguage}");
Console.WriteLine($"sound: {lnkLevelController.bolSettingsSound}");
Console.WriteLine($"vibration: {lnkLevelController.bolSettingsVibration}");
// intRow indexes intResolution: column 0 is printed as the width and column 1 as the height.
Console.WriteLine($"resolution: row {intRow} of {lnkLevelController.intMaxResolutionIndex}, {lnkLevelController.intResolution[intRow, 0]} x {lnkLevelController.intResolution[intRow, 1]}");
Console.WriteLine($"camera orthographic size: {camera.orthographicSize}");
// Counts the entries of intLevels equal to 1 as finished levels.
Console.WriteLine($"levels finished: {lnkLevelController.intLevels.Count(intLevel => intLevel == 1)} of {lnkLevelController.intAllLevels}");
