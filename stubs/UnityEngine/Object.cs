// Stand-in for the Unity engine, not the engine: objects, components and the loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public		string	name;
		internal	bool	destroyed;

		/// <summary>
		/// Every component of the loaded objects, taken at the time of the call.
		/// </summary>
		internal static List<Component> Loaded() {
			return GameObject.scene.SelectMany(gameObject => gameObject.components).ToList();
		}

		public static Object FindObjectOfType(Type type) {
			return Loaded().FirstOrDefault(type.IsInstanceOfType);
		}

		public static void Destroy(Object obj) {
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
			} else if (obj is GameObject gameObject) {
				GameObject.scene.Remove(gameObject);
				gameObject.components.ForEach(part => part.destroyed = true);
			}
			if (obj != null) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) {
			(target is Component component ? component.gameObject : (GameObject)target).kept = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original is Component part ? part.gameObject : original as GameObject;
			GameObject copy = new GameObject(source.name);
			foreach (Component component in source.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return (T)(original is Component ? copy.GetComponent(original.GetType()) : (Object)copy);
		}

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// The loaded objects, which the host can list.
		/// </summary>
		public	static	List<GameObject>	scene = new List<GameObject>();

		internal	List<Component>	components = new List<Component>();
		internal	bool			kept;
		public		Transform		transform;

		/// <summary>
		/// inScene false makes an asset, such as a prefab, that is not one of the loaded objects.
		/// </summary>
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			transform = new Transform { gameObject = this };
			if (inScene) scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class Component : Object
	{
		public	GameObject	gameObject;

		public	Transform	transform { get { return gameObject.transform; } }

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class Transform : Component
	{
		public	Vector3		position;
		public	Quaternion	localRotation = Quaternion.identity;
	}

	public class MonoBehaviour : Component
	{
		internal	bool	started;
	}
}
