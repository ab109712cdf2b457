using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class scrGUI_LanguageManager : MonoBehaviour {
	
	// Dictionary
	public TextAsset txtDictionary;

	[HideInInspector]
	public int intCurrentLanguage;
	private Dictionary<string, string> dicLanguage;

	[HideInInspector]
	public List<Dictionary<string, string>> lstLanguages = new List<Dictionary<string, string>>(); 

	/// <summary>
	/// The language is chosen from the system language only on first run; after that the stored
	/// preference wins. The index matches the order of Language elements in the XML, English at 0.
	/// </summary>
	void Awake()
	{
		// If no language present
		if(!PlayerPrefs.HasKey("Language"))
		{	
			// If system language is hungarian
			if(Application.systemLanguage == SystemLanguage.Hugarian)
			{
				PlayerPrefs.SetInt("Language", 1);
			}
			// If system language is german
			else if(Application.systemLanguage == SystemLanguage.German)
			{
				PlayerPrefs.SetInt("Language", 2);
			}
			// Else
			else
			{
				PlayerPrefs.SetInt("Language", 0);
			}
		}

		intCurrentLanguage = PlayerPrefs.GetInt("Language");
	}

	// Use this for initialization
	void Start () {
		// Dictionary
		XmlDocument xmlDoc = new XmlDocument();
		// Without a resolver, external entities and DTDs are never fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(txtDictionary.text); //load the file.
		XmlNodeList xnl = xmlDoc.GetElementsByTagName("Language");
		
		foreach(XmlNode xn in xnl)
		{
			XmlNodeList xnl2 = xn.ChildNodes;
			// New dictionary for each language
			dicLanguage = new Dictionary<string, string>();
			
			// Fetch words
			foreach(XmlNode xn2 in xnl2)
			{	
				// Add ID and word to dictionary
				dicLanguage.Add(xn2.Name, xn2.InnerText);
			}
			
			// Add dictionary to list
			lstLanguages.Add(dicLanguage);
		}
	}
}
