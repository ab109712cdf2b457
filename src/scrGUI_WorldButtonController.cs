using UnityEngine;

/// <summary>
/// Tapping selects a world and slides the world container; index 0 enters the world, index 1
/// returns.
/// </summary>
public class scrGUI_WorldButtonController : MonoBehaviour
{
	public GameObject objWorldContainer;
	private GameObject objLevelController;
	private scrLevelController lnkLevelController;
	private Vector3 vecButtonSize;
	public int intWorldIndex; // 0-Main, 1-Enchanted Forest
	public int intButtonIndex; // 0-True, 1-False
	private float fltMousePositionX;
	private float fltMousePositionY;
	private bool bolInteract;
	
	// Use this for initialization
	private void Start ()
	{
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount > 0)	// взаимодействие для касаний
		{
			Touch touch = Input.GetTouch(0);
		
			if (touch.phase == TouchPhase.Began)	// если начало касания
			{
				fltMousePositionX = Input.GetTouch(0).position.x;	// запись начальной X-координаты
				fltMousePositionY = Input.GetTouch(0).position.y;	// запись начальной Y-координаты
			
				if (Interact(fltMousePositionX, fltMousePositionY))	// если касание с объектом
				{
					bolInteract = true;	// взаимодействие
				}
			}
		
			if (Input.GetTouch(0).phase == TouchPhase.Ended)	// если конец касания
			{
				if (Tolerate(fltMousePositionX, Input.GetTouch(0).position.x))	// если допуск по X-координате
				{
					if (Tolerate(fltMousePositionY, Input.GetTouch(0).position.y))	// если допуск по Y-координате
					{
						if (bolInteract) // если взаимодействие
						{
							ButtonCommand(intButtonIndex);	// вызов метода для соответствующего интерактивного объекта
						}
					}	
				}
				bolInteract = false;	// останов
			}
		}
	
		if (SystemInfo.deviceType == DeviceType.Desktop)	// взаимодействие для кликов
		{
			if (Input.GetMouseButtonDown(0))	// если начало клика
			{
				fltMousePositionX = Input.mousePosition.x;	// запись начальной X-координаты
				fltMousePositionY = Input.mousePosition.y;	// запись начальной Y-координаты
			
				if (Interact(fltMousePositionX, fltMousePositionY))	// если клик с объектом
				{
					bolInteract = true;	// взаимодействие
				}
			}
		
			if (Input.GetMouseButtonUp(0))	// если конец клика
			{
				if (fltMousePositionX == Input.mousePosition.x)	// если совпадение X-координаты
				{
					if (fltMousePositionY == Input.mousePosition.y)	// если совпадение Y-координаты
					{
						if (bolInteract) // если взаимодействие
						{
							ButtonCommand(intButtonIndex);	// вызов метода для соответствующего интерактивного объекта
						}
					}	
				}
				bolInteract = false;	// останов
			}
		}
	}
	
	private void ButtonCommand(int intIndex)	// 0-True, 1-False
	{	
		switch (intIndex)
		{
		case 0:	// 0-True
			lnkLevelController.intCurrentWorld = intWorldIndex;
			lnkLevelController.intCurrentSelectionScreen = 0;
			// Moves the container 40 units for each step of world index, e.g. world 1 moves it 40
			// up; the return button moves it back by the same amount.
			objWorldContainer.transform.Translate(0, 40 * intWorldIndex, 0);	// сдвиг мира вверх
			break;
		case 1:	// 1-False
			// Returning resets the world to 0 but leaves intCurrentSelectionScreen unchanged.
			lnkLevelController.intCurrentWorld = 0;
			objWorldContainer.transform.Translate(0, -40 * intWorldIndex, 0);	// сдвиг мира вниз
			break;
		}
	}
	
	// взаимодействие
	private bool Interact(float fltInputCoordianteX, float fltInputCoordinateY)
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(fltInputCoordianteX, fltInputCoordinateY, 0));
		Debug.DrawRay(ray.origin, ray.direction);
	    RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit))	
		{
			if (hit.transform.gameObject == gameObject)	// если инициатор касания - данный объект
			{
				return true;	// взаимодействие
			}
		}
		return false;	// без взаимодействия
	}
	
	// допуск
	private bool Tolerate(float fltInputCoordinate1, float fltInputCoordinate2)
	{
		float fltTolerance = 2f;	// допуск
		
		if (fltInputCoordinate1 - fltInputCoordinate2 < fltTolerance)	// если разница координат меньше допуска
		{
			if (fltInputCoordinate2 - fltInputCoordinate1 < fltTolerance)	// если обратная разница координат меньше допуска
			{
				return true;	// нахождение в допуске
			}
		}
		return false;	// вне допуска
	}
}
