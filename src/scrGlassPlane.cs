using UnityEngine;

/// <summary>
/// A glass wheel: when fltRotatingSpeed is nonzero it spins by torque and pushes fireflies, and
/// when it is zero it is held fixed.
/// </summary>
public class scrGlassPlane : MonoBehaviour
{
	GameObject objCollided;
	public float fltRotatingSpeed;	// угловая скорость ('0' - фиксированная платформа)
										
	void Awake()
	{
		if (fltRotatingSpeed != 0)	// если вращающаяся платформа
		{
			// The large torque below is bounded by this cap, so the spin rate settles at twice
			// fltRotatingSpeed.
			rigidbody.maxAngularVelocity = Mathf.Abs(fltRotatingSpeed) / 0.5f;	// задание максимума угловой скорости
		}
		else
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	void FixedUpdate()
	{
		if (fltRotatingSpeed != 0)	// если вращающаяся платформа
		{
			rigidbody.AddTorque(0, 0, - fltRotatingSpeed * 1000000, ForceMode.Force);	// задание платформе угловой скорости
		}
	}
	
	void OnCollisionStay(Collision colGlass)	// столкновения с объектом
	{
		if (fltRotatingSpeed != 0)	// если вращающаяся платформа
		{
			if (colGlass.gameObject.tag == "tagFirefly")	// если столкновение с объектом, имеющим тег "tagFirefly"
			{
				// The push runs along the rim at the firefly, the spin crossed with the direction
				// from the wheel's centre, as large as 2.5 times the angular velocity.
				colGlass.gameObject.rigidbody.AddForce(Vector3.Cross(rigidbody.angularVelocity, (colGlass.gameObject.transform.position - transform.position).normalized) * 2.5f, ForceMode.Impulse);	// колесо прокручивает светлячка
			}
		}
	}
}
