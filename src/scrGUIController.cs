/*
 * Fills the end-of-level panel every frame from the firefly's state. On completion it shows the
 * completed material and text and hides the restart button. On failure or death it shows the
 * failed material and two text lines and hides the next-level button. Texts come from
 * scrGUI_GetText.GetText using the inspector string keys. When the panel sits at Z −11 in a
 * tutorial level, the tutorial container is hidden.
 */
using UnityEngine;

public class scrGUIController : MonoBehaviour {
	
	private GameObject objFirefly;
	private GameObject objLevelController;
	private scrFireflyController lnkFireflyController;
	private scrGUI_GetText lnkGUI_GetText;

	public GameObject objGUIEnd_Image;
	public GameObject objGUIEnd_NextLevelButton;
	public GameObject objGUIEnd_RestartButton;
	public GameObject objGUIEnd_Text1;
	public GameObject objGUIEnd_Text2;
	public GameObject objGUI_TutorialContainer;

	public Material mtrLevelCompleted;
	public Material mtrLevelFailed;

	public string strLevelCompleted;
	public string strLevelFailed1;
	public string strLevelFailed2;

	public bool bolTutorial;
	public bool bolGameCompleted;

	// Use this for initialization
	void Awake() {
		objFirefly = GameObject.FindGameObjectWithTag("tagFirefly");
		lnkFireflyController = objFirefly.GetComponent<scrFireflyController>();

		lnkGUI_GetText = GetComponent<scrGUI_GetText>();
	}
	
	// Update is called once per frame
	void Update() {
		if(lnkFireflyController.bolLevelCompleted) {
			objGUIEnd_Image.renderer.material = mtrLevelCompleted;
			// With bolGameCompleted set, the first text line keeps whatever it already shows.
			if(!bolGameCompleted) {
				objGUIEnd_Text1.GetComponent<TextMesh>().text = lnkGUI_GetText.GetText(strLevelCompleted);
			}
			objGUIEnd_RestartButton.SetActive(false);

			if(transform.position.z == -11 && bolTutorial) {
				objGUI_TutorialContainer.SetActive(false);
			}
		} else {
			if(lnkFireflyController.bolLevelFailed || lnkFireflyController.bolFireflyDead) {
				objGUIEnd_Image.renderer.material = mtrLevelFailed;
				objGUIEnd_Text1.GetComponent<TextMesh>().text = lnkGUI_GetText.GetText(strLevelFailed1);	
				objGUIEnd_Text2.GetComponent<TextMesh>().text = lnkGUI_GetText.GetText(strLevelFailed2);
				objGUIEnd_NextLevelButton.SetActive(false);
				if(transform.position.z == -11 && bolTutorial) {
					objGUI_TutorialContainer.SetActive(false);
				}			
			}
		}
	}
}
