// Builds a test's objects as a scene would, on an engine emptied before each test.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest() => GameObject.ClearScene();

	/// <summary>A new object with that tag, a renderer, a sound, a body, a text mesh and the script T; a collider when asked.</summary>
	protected static T Make<T>(string strTag = "Untagged", bool bolCollider = false) where T : Component, new()
	{
		GameObject obj = new GameObject(typeof(T).Name) { tag = strTag };
		obj.AddComponent<Renderer>();
		obj.AddComponent<AudioSource>();
		obj.AddComponent<Rigidbody>();
		obj.AddComponent<TextMesh>();
		if (bolCollider)
		{
			obj.AddComponent<Collider>();
		}
		return obj.GetComponent<T>() ?? obj.AddComponent<T>();
	}

	/// <summary>The start: the example builds the first scene and runs it for a frame.</summary>
	protected static scrLevelController StartGame()
	{
		Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new string[0] });
		return GameObject.FindGameObjectWithTag("tagController").GetComponent<scrLevelController>();
	}

	protected static Texture2D[] Textures(int intCount) => Enumerable.Range(0, intCount).Select(_ => new Texture2D()).ToArray();

	protected static void Send(string strMessage, params Component[] components)
	{
		foreach (Component component in components)
		{
			component.gameObject.SendMessage(strMessage);
		}
	}

	/// <summary>A mouse press and its release on row 360 of the screen, an Update frame each; pixel 640 is world x = 0, 36 pixels a unit.</summary>
	protected static void Click(Component button, float fltPressX, float fltReleaseX)
	{
		Input.mousePosition = new Vector3(fltPressX, 360, 0);
		Input.mouseButton = Input.mouseButtonDown = true;
		Send("Update", button);
		Input.mousePosition = new Vector3(fltReleaseX, 360, 0);
		Input.mouseButton = Input.mouseButtonDown = false;
		Input.mouseButtonUp = true;
		Send("Update", button);
		Input.mouseButtonUp = false;
	}

	/// <summary>A touch that begins and ends on row 360 of the screen, an Update frame each.</summary>
	protected static void Tap(Component button, float fltBeginX, float fltEndX)
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(fltBeginX, 360) } };
		Send("Update", button);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(fltEndX, 360) } };
		Send("Update", button);
		Input.touches = new Touch[0];
	}
}
