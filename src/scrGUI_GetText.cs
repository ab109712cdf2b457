/*
 * Looks up a localized string by ID in the main camera's language manager. When automatic printing
 * is on, it appends that string to this object's TextMesh at Start.
 */
using UnityEngine;

public class scrGUI_GetText : MonoBehaviour {

	// Link
	private scrGUI_LanguageManager lnkGUI_LanguageManager;
	// Other
	public string strRequestID;
	public bool bolAutomaticPrint = true;

	void Start()
	{
		lnkGUI_LanguageManager = Camera.main.GetComponent<scrGUI_LanguageManager>();
		if(bolAutomaticPrint)
		{
			GetComponent<TextMesh>().text += GetText(strRequestID);
		}
	}

	public string GetText(string strRequestID)
	{
		string strWord;
		// An unknown ID leaves strWord null, and appending null adds nothing to the text.
		lnkGUI_LanguageManager.lstLanguages[lnkGUI_LanguageManager.intCurrentLanguage].TryGetValue(strRequestID, out strWord); 

		return strWord;
	}
}
