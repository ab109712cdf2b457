using UnityEngine;

/// <summary>
/// A lamp that moves either in a line between two points or around a circle; controllable lamps
/// toggle when tapped.
/// </summary>
public class scrMovingLight : MonoBehaviour
{
	public GameObject objLight;
	private GameObject objLevelController;
	private scrLevelController lnkLevelController;
	public Texture2D[] texStatus = new Texture2D[3];	// 0-offControllable, 1-onControllable, 2-offUncontrollable
	public Material mtrControllableLight;
	[HideInInspector]
	public float fltLightIntensity;
	public bool bolControllable = true;	
	/// <summary>
	/// trmSource and trmTarget are the two ends of the linear path, fixed in Awake.
	/// </summary>
	private Vector3 trmSource;
	private Vector3 trmTarget;
	private Vector3 trmCircleCenter;
	public float fltMoveXRadius;	// для прямолинейного движения - смещение по X, для кругового - радиус
	public float fltMoveYDirection;	// для прямолинейного движения - смещение по Y, для кругового - направление движения
	public float fltSpeed;
	private float fltCircleParameter;
	public bool bolCircularMove;
	private bool bolMoveDirection;
	private float fltLightRange = 2.25f;
	
	void Awake()
	{
		objLevelController = GameObject.FindGameObjectWithTag("tagController");
		lnkLevelController = objLevelController.GetComponent<scrLevelController>();
		
		// инициализация позиций
		if (fltSpeed < 0)	// если было отрицательное значение скорости
		{
			// Only the magnitude of fltSpeed is used; the circular direction comes from
			// fltMoveYDirection.
			fltSpeed = -fltSpeed;	// инвертирование скорости (приведение к положительному значению)
		}
		trmSource = transform.position;
		trmTarget = trmSource;
		if (bolCircularMove)
		{
			if (fltMoveYDirection < 0)	// если было отрицательное значение направления
			{
				// For circular motion this value is reduced to its sign, ±1.
				fltMoveYDirection = -1;	// установление отрицательного
			}
			else
			{
				fltMoveYDirection = 1;	// установление положительного
			}
			trmCircleCenter = transform.position;
		}
		else
		{
			trmTarget.x += fltMoveXRadius;	// для прямолинейного движения - смещение по X
			trmTarget.y += fltMoveYDirection;	// для прямолинейного движения - смещение по Y
		}
		// задание исходного состояния
		if (bolControllable)	// если управляемый источник
		{
			fltLightIntensity = 0;	// выключен
			renderer.material.mainTexture = texStatus[0];	// переключение отображения на 'offControllable' текстуры
			objLight.renderer.material = mtrControllableLight;	// переключение мягкого источника света к материалу с небольшой прозрачностью
		}
		else // если неуправляемый источник
		{
			fltLightIntensity = 1; // включен
			objLight.renderer.transform.localScale = new Vector3(fltLightRange, 1, fltLightRange);	// увеличение источника света
			renderer.material.mainTexture = texStatus[2];	// переключение отображения на 'offUncontrollable' текстуру
		}	
	}
	
	void Update()
	{
		if (SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount > 0)	// взаимодействие для касаний
		{
			// Every touch that begins is checked, so several lamps can be toggled in the same
			// frame.
			for (int intTouchIndex = 0; intTouchIndex < Input.touchCount; intTouchIndex++)
			{
				Touch touch = Input.GetTouch(intTouchIndex);
			
				if (touch.phase == TouchPhase.Began)	// если начало касания
				{
					if (Interact(Input.GetTouch(intTouchIndex).position.x, Input.GetTouch(intTouchIndex).position.y))
					{
						ChangeLamp();
					}
				}
			}
		}
	
		if (SystemInfo.deviceType == DeviceType.Desktop)	// взаимодействие для кликов
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (Interact(Input.mousePosition.x, Input.mousePosition.y))
				{
					ChangeLamp();
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		if (bolCircularMove)	// если круговое движение
		{
			// The circle passes through the start point: when the parameter is 0 the target is the
			// centre itself.
			Vector3 vecCircleCoordinate = new Vector3(trmCircleCenter.x - fltMoveXRadius * Mathf.Cos(fltCircleParameter)
				+ fltMoveXRadius, trmCircleCenter.y - fltMoveXRadius * Mathf.Sin(fltCircleParameter), 0);
			// The step limit of fltSpeed*10 is large enough that the lamp stays close to the
			// computed circle point.
			transform.position = Vector3.MoveTowards(transform.position, vecCircleCoordinate, fltSpeed * 10);	// движение по окружности
			fltCircleParameter -= fltSpeed * fltMoveYDirection;
			// trmTarget equals trmSource in circular mode, so the centre stays where it is.
			trmCircleCenter += (trmTarget - trmCircleCenter) * fltSpeed;
		}
		else if (bolMoveDirection)	// если прямолинейное движение в одну сторону
			{
				transform.position = Vector3.MoveTowards(transform.position,
					trmTarget, fltSpeed);	// движение к цели
				// Within 0.1 units the lamp turns back; a speed of at least 0.2 per step could
				// jump past that window, but MoveTowards never overshoots the point itself.
				if (Vector3.Distance(transform.position, trmTarget) < 0.1f)	// если цель достигнута
				{
					bolMoveDirection = !bolMoveDirection;	// смена направления
				}
			}
			else	// если прямолинейное движение в обратную сторону
			{
				transform.position = Vector3.MoveTowards(transform.position,
					trmSource, fltSpeed);	// движение к исходному положению
				if (Vector3.Distance(transform.position, trmSource) < 0.1f)	// если исходное положение достигнуто
				{
					bolMoveDirection = !bolMoveDirection;	// смена направления
				}
			}
	}
	
	private void ChangeLamp()
	{
		if (bolControllable)	// если управляемый
		{
			// The intensity is only ever set to exactly 0 or 1, so it is safe to compare it to 1.
			if (fltLightIntensity == 1)	// если включен
			{
				fltLightIntensity = 0;	// отключить
				objLight.renderer.transform.localScale = new Vector3(1, 1, 1);	// уменьшение источника света
				renderer.material.mainTexture = texStatus[0];	// переключение отображения на оффовую текстуру
			}
			else	// если выключен
			{
				fltLightIntensity = 1;	// включить
				objLight.renderer.transform.localScale = new Vector3(fltLightRange, 1, fltLightRange);	// увеличение источника света
				renderer.material.mainTexture = texStatus[1];	// переключение отображения на ончиковую текстуру
			}
			if (lnkLevelController.bolSettingsSound)	// если разрешены звуки
			{
				audio.Play();	// звуковой эффект включения/выключения	
			}
		}
	}
	
	// взаимодействие
	private bool Interact(float fltInputCoordianteX, float fltInputCoordinateY)
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(fltInputCoordianteX, fltInputCoordinateY, 0));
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
}
