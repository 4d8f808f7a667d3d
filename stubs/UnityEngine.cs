// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.Rendering): only the members that src/ and Host/ call. It draws, plays and
// simulates nothing; Host/ builds the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies the original's name, tag and components into a new object at the given place in
		/// the running scene.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			SceneManagement.SceneManager.GetActiveScene().roots.Add(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent { get; private set; }
		List<Transform> children = new List<Transform>();
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public class Collider : Component { }

	public class AudioSource : Behaviour
	{
		public void Play() { }
	}

	public class Animator : Behaviour { }

	/// <summary>
	/// Kept in memory for the run; an unset key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; ints.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	/// <summary>
	/// The host sets deltaTime before each frame to its frame step times timeScale.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Application
	{
		public static event Action quitting;
		public static void OpenURL(string url) { Debug.Log("Opening " + url); }
		public static void Quit() { Debug.Log("Quit"); quitting?.Invoke(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Random { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public class Scene
	{
		public string name;
		public List<GameObject> roots = new List<GameObject>();
	}

	/// <summary>
	/// LoadScene only asks for the scene; the host builds it after the current frame or click.
	/// </summary>
	public static class SceneManager
	{
		public static string sceneToLoad;
		static Scene active = new Scene();

		public static void LoadScene(string sceneName) { sceneToLoad = sceneName; }
		public static Scene CreateScene(string sceneName) { return new Scene { name = sceneName }; }
		public static void SetActiveScene(Scene scene) { active = scene; }
		public static Scene GetActiveScene() { return active; }
	}
}

namespace UnityEngine.Rendering { }
