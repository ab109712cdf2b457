/*
 * Sets this object's texture, X scale and X offset from arrays indexed by the main camera's
 * current language, so each array needs an entry for every language index.
 */
using UnityEngine;

public class scrGUI_GetImage : MonoBehaviour {

	private scrGUI_LanguageManager lnkGUI_LanguageManager;
	
	// Other
	public Texture2D[] texLanguage;
	
	public float[] fltCorrection;
	public float[] fltPositionCorrection;

	void Awake()
	{
		transform.hasChanged = false;
		lnkGUI_LanguageManager = Camera.main.GetComponent<scrGUI_LanguageManager>();
		renderer.material.mainTexture = texLanguage[lnkGUI_LanguageManager.intCurrentLanguage];
		transform.localScale = new Vector3(fltCorrection[lnkGUI_LanguageManager.intCurrentLanguage], transform.localScale.y, transform.localScale.z); 
		transform.Translate(-fltPositionCorrection[lnkGUI_LanguageManager.intCurrentLanguage], 0, 0);
	}
}
