// Stand-in for the Unity engine (it can't run here): objects, components and the scene they live in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Clones a GameObject with its children and components; the clone joins the scene and its
		/// scripts wake at once.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject clone = ((GameObject)original).Clone();
			Engine.roots.Add(clone);
			foreach(MonoBehaviour script in Engine.Scripts(clone)) {
				script.Wake();
			}
			return clone;
		}

		/// <summary>
		/// Takes a GameObject and its children out of the scene at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if(obj != null) {
				Engine.destroyed.Add((GameObject)obj);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A new object stays out of the scene (a prefab) until the host adds it to Engine.roots.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Component GetComponent (string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public static GameObject Find (string name) {
			return Engine.All().FirstOrDefault(obj => obj.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.All().Where(obj => obj.tag == tag).ToArray();
		}

		internal GameObject Clone () {
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.transform.local = transform.local;
			foreach(Component component in components.Skip(1)) {
				clone.components.Add(component.Copy(clone));
			}
			foreach(Transform child in transform.children) {
				child.gameObject.Clone().transform.parent = clone.transform;
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy (GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>
	/// Position only: a child keeps its offset from its parent (setting parent keeps that offset).
	/// </summary>
	public class Transform : Component {
		internal Vector3 local;
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}

		public void Translate (Vector3 move) {
			position = position + move;
		}

		public GUIText guiText {
			get { return GetComponent<GUIText>(); }
		}

		public GUITexture guiTexture {
			get { return GetComponent<GUITexture>(); }
		}
	}

	/// <summary>
	/// Scripts' Awake, Start, Update and OnCollisionEnter2D are called by name, even when private.
	/// </summary>
	public class MonoBehaviour : Component {
		internal bool awake;
		internal bool started;

		internal void Wake () {
			awake = true;
			Call("Awake");
		}

		internal void Call (string method, params object[] args) {
			System.Reflection.MethodInfo info = GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if(info != null) {
				info.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
}
