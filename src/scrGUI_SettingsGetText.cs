/*
 * Rewrites this TextMesh's text every frame. Quality buttons show the text for the controller's
 * quality index, resolution buttons show the table's width × height, and all others show the text
 * for strRequestID.
 */
using UnityEngine;

public class scrGUI_SettingsGetText : MonoBehaviour
{
	private GameObject objLevelController;
	private scrLevelController lnkLevelController;
	private scrGUI_LanguageManager lnkGUI_LanguageManager;
	public bool bolLanguageButton;
	public bool bolQualityButton;
	public bool bolResolutionButton;
	public string strRequestID;
	
	private void Awake()
	{
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
		lnkGUI_LanguageManager = Camera.main.GetComponent<scrGUI_LanguageManager>();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (!bolQualityButton && !bolResolutionButton)
		{
			GetComponent<TextMesh>().text = GetText(strRequestID);
		}
		else if (bolQualityButton)
		{
			// An index outside 0..2 matches no branch and leaves the previous text in place.
			if (lnkLevelController.intCurrentQuality == 0)
			{
				GetComponent<TextMesh>().text = GetText("Settings-QualityFast");
			}
			else if (lnkLevelController.intCurrentQuality == 1)
			{
				GetComponent<TextMesh>().text = GetText("Settings-QualityNormal");
			}
			else if (lnkLevelController.intCurrentQuality == 2)
			{
				GetComponent<TextMesh>().text = GetText("Settings-QualityGood");
			}
		}
		else if (bolResolutionButton)
		{
			GetComponent<TextMesh>().text = lnkLevelController.intResolution[lnkLevelController.intCurrentResolution, 0].ToString();
			GetComponent<TextMesh>().text += " × ";
			GetComponent<TextMesh>().text += lnkLevelController.intResolution[lnkLevelController.intCurrentResolution, 1].ToString();
		}
	}
	
	public string GetText(string strRequestID)
	{
		string strResultText;
		// Language buttons use the language being browsed in scrLevelController, so they preview
		// it before the centre button commits it. All other labels use the language manager's
		// committed index.
		if (bolLanguageButton)
		{
			lnkGUI_LanguageManager.lstLanguages[lnkLevelController.intCurrentLanguage].TryGetValue(strRequestID, out strResultText);
		}
		else
		{
			lnkGUI_LanguageManager.lstLanguages[lnkGUI_LanguageManager.intCurrentLanguage].TryGetValue(strRequestID, out strResultText);
		}
		return strResultText;
	}
}
