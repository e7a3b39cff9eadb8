// Stand-in for the Unity engine, which can't be had here: only the members the project calls,
// with the engine's lifecycle (Awake once when an object is first active, OnEnable each time it
// becomes active). Nothing is drawn and no sound is played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>Clones the tree with its components; references inside it point at the clone's own parts.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			var clones = new Dictionary<Object, Object>();
			GameObject clone = original.CloneTree(clones);
			clone.name = original.name + "(Clone)";
			foreach (Component component in clones.Values.OfType<Component>())
				component.PointAt(clones);
			clone.SetActive(original.activeSelf);
			return clone;
		}

		/// <summary>
		/// Only drops a root GameObject from the scene list; Unity destroys any object, its
		/// components and children too, after the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject.roots.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>A new object is an active root of the scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			roots.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) component.Enable();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Only the change to active is handled; Unity also calls OnDisable when an object goes
		/// inactive, which never happens here.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) Enable();
		}

		internal void Enable()
		{
			foreach (Component component in components.ToArray()) component.Enable();
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Enable();
		}

		/// <summary>Calls the method of that name, private ones too, on each component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message no component handles is silently ignored here, where Unity by default logs
			// an error.
			foreach (Component component in components.ToArray()) component.Call(methodName, value);
		}

		/// <summary>A name anywhere in the scene, or a path from a root with a leading '/'; active objects only.</summary>
		public static GameObject Find(string name)
		{
			if (!name.StartsWith("/"))
				return roots.Select(root => root.FindBelow(name)).FirstOrDefault(found => found != null);
			IEnumerable<GameObject> level = roots;
			GameObject found = null;
			foreach (string part in name.Substring(1).Split('/'))
			{
				found = level.FirstOrDefault(go => go.activeSelf && go.name == part);
				if (found == null) return null;
				level = found.transform.children.Select(child => child.gameObject);
			}
			return found;
		}

		GameObject FindBelow(string name)
		{
			if (!activeSelf) return null;
			if (this.name == name) return this;
			return transform.children.Select(child => child.gameObject.FindBelow(name)).FirstOrDefault(found => found != null);
		}

		internal GameObject CloneTree(Dictionary<Object, Object> clones)
		{
			var clone = new GameObject(name) { activeSelf = false };
			clones[this] = clone;
			clones[transform] = clone.transform;
			foreach (Component component in components.Skip(1))
			{
				Component copy = component.CopyTo(clone);
				clone.components.Add(copy);
				clones[component] = copy;
			}
			foreach (Transform child in transform.children)
			{
				GameObject childClone = child.gameObject.CloneTree(clones);
				childClone.activeSelf = child.gameObject.activeSelf;
				childClone.transform.parent = clone.transform;
			}
			return clone;
		}
	}

	public class Component : Object
	{
		bool awake;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal void Enable()
		{
			if (!awake)
			{
				awake = true;
				Call("Awake", null);
			}
			Call("OnEnable", null);
		}

		internal void Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awake = false;
			return copy;
		}

		internal void PointAt(Dictionary<Object, Object> clones)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.GetValue(this) is Object value && clones.TryGetValue(value, out Object clone))
						field.SetValue(this, clone);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				bool wasActive = gameObject.activeInHierarchy;
				if (parentTransform == null) GameObject.roots.Remove(gameObject); else parentTransform.children.Remove(this);
				parentTransform = value;
				if (value == null) GameObject.roots.Add(gameObject); else value.children.Add(this);
				if (!wasActive && gameObject.activeInHierarchy) gameObject.Enable();
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		/// <summary>
		/// Writes the whole file on each call, where Unity keeps the value in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		/// <summary>Beside the built program.</summary>
		public static string persistentDataPath => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		/// <summary>No sound device here: writes one line naming the clip.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}
}
