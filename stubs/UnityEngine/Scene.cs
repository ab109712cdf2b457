// A stand-in for the Unity engine: the scene's objects and components, and the messages the host sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Object
	{
		/// <summary>
		/// Does nothing here, while Unity keeps the object alive across scene loads; LoadLevel here
		/// only records the name or index.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform { get; }
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public GameObject(string name)
		{
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		/// <summary>
		/// Any tag string is accepted here, and an undefined one just finds nothing; Unity throws
		/// for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.activeSelf && o.tag == tag).ToArray();

		/// <summary>Calls the method of that name, public or not, on each MonoBehaviour that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				object[] args = method?.GetParameters().Length == 1 ? new[] { value } : null;
				// A missing method is skipped silently; by default, Unity's SendMessage logs an
				// error when no component receives the message.
				method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		/// <summary>Empties the scene and puts the engine's state back to how it starts, so that each test starts clean.</summary>
		public static void ClearScene()
		{
			scene.Clear();
			Time.time = 0;
			Input.mousePosition = new Vector3(0, 0, 0);
			Input.mouseButton = Input.mouseButtonDown = Input.mouseButtonUp = false;
			Input.touches = new Touch[0];
			SystemInfo.deviceType = DeviceType.Desktop;
			Screen.width = 1280;
			Screen.height = 720;
			Screen.fullScreen = false;
			QualitySettings.level = 0;
			Application.systemLanguage = SystemLanguage.English;
			Application.loadedLevelName = null;
			Application.loadedLevel = -1;
			Application.quitRequested = false;
			PlayerPrefs.DeleteAll();
			Handheld.vibrations = 0;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }

	/// <summary>Keeps no rotation: Translate moves along the world axes, and LookAt keeps the facing in forward.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = Vector3.forward;
		public bool hasChanged;

		public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z);

		public void Translate(Vector3 translation) => position = position + translation;

		public void LookAt(Vector3 target, Vector3 worldUp) => forward = (target - position).normalized;
	}

	public class Texture2D { }

	public class AudioClip { }

	public class TextAsset
	{
		public string text;
	}

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field that is returned as set; Unity's Renderer.material makes a copy of the
		/// material for this renderer on first access.
		/// </summary>
		public Material material = new Material();
	}

	/// <summary>A clip never ends by itself: Play sets isPlaying and Stop clears it.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>A body of mass 1 with a fixed step of 0.02 s; it is not moved and finds no contacts.</summary>
	public class Rigidbody : Component
	{
		private const float fltStep = 0.02f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float maxAngularVelocity = 7;
		public bool freezeRotation;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity = velocity + (mode == ForceMode.Impulse ? force : force * fltStep);

		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

		public void AddTorque(float x, float y, float z, ForceMode mode)
		{
			if (freezeRotation)
			{
				return;
			}
			Vector3 torque = new Vector3(x, y, z);
			angularVelocity = angularVelocity + (mode == ForceMode.Impulse ? torque : torque * fltStep);
			if (angularVelocity.magnitude > maxAngularVelocity)
			{
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			}
		}
	}

	public class Collider : Component { }

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public float aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0) * (2 * orthographicSize / Screen.height);
			return new Ray(transform.position + offset, Vector3.forward);
		}
	}
}
