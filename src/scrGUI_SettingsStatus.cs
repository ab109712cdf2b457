using UnityEngine;

/// <summary>
/// Shows On or Off text for a stored setting, read again every frame.
/// </summary>
public class scrGUI_SettingsStatus : MonoBehaviour
{
	public int intSettingIndex;	// 0-Empty, 1-SoundSettings, 2-MusicSettings
	public GameObject objText;
	private scrGUI_GetText lnkGUI_GetText;
	
	// Use this for initialization
	private void Awake ()
	{
		lnkGUI_GetText = objText.GetComponent<scrGUI_GetText>();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		GetComponent<TextMesh>().text = GetStatus(intSettingIndex);
	}
	
	// 0-Empty, 1-SoundSettings, 2-MusicSettings
	private string GetStatus(int intIndex)
	{
		string strResultText = string.Empty;
		
		switch (intIndex)
		{
		case 0:
			strResultText = string.Empty;	// empty
			break;
		case 1:	// 1-SoundSettings
			// A missing key counts as Off here, while scrLevelController treats a missing
			// SoundSettings key as On.
			if (PlayerPrefs.GetInt("SoundSettings", 0) == 0)
			{
				strResultText = lnkGUI_GetText.GetText("Settings-Off");	// Off text
			}
			else
			{
				strResultText = lnkGUI_GetText.GetText("Settings-On"); // On text
			}
			break;
		case 2:	// 2-MusicSettings
			if (PlayerPrefs.GetInt("MusicSettings", 0) == 0)
			{
				strResultText = lnkGUI_GetText.GetText("Settings-Off");	// Off text
			}
			else
			{
				strResultText = lnkGUI_GetText.GetText("Settings-On"); // On text
			}
			break;
		}
		return strResultText;
	}
}
