// Stand-in for the Unity engine: scene objects, their components and lookup by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] bool active = true;
		[NonSerialized] internal bool destroyPending;
		[NonSerialized] internal bool destroyed;

		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) {
		}

		GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			if (inScene) {
				Engine.roots.Add(this);
			}
		}

		internal override bool isDestroyed {
			get { return destroyed; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// False once a Destroy is due on this object or one above it.
		/// </summary>
		internal bool alive {
			get { return !destroyed && !destroyPending && (transform.parent is null || transform.parent.gameObject.alive); }
		}

		bool inScene {
			get { return transform.parent is null ? Engine.roots.Contains(this) : transform.parent.gameObject.inScene; }
		}

		public void SetActive(bool value) {
			active = value;
		}

		/// <summary>
		/// A RectTransform takes the place of the object's Transform; it is added before the object
		/// is given a parent or children.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.owner = this;
			if (component is Transform t) {
				components.Remove(transform);
				transform = t;
			}
			components.Add(component);
			if (component is MonoBehaviour m && activeInHierarchy && inScene) {
				m.wake();
			}
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Finds a component by the name of its type or of one of its base types.
		/// </summary>
		public Component GetComponent(string type) {
			foreach (Component c in components) {
				for (Type t = c.GetType(); t != null; t = t.BaseType) {
					if (t.Name == type) {
						return c;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Only active objects in the scene are found.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.activeObjects()) {
				if (g.name == name) {
					return g;
				}
			}
			return null;
		}

		internal GameObject cloneInto(Transform parent) {
			GameObject copy = new GameObject(name, false);
			copy.active = active;
			copy.components.Clear();
			foreach (Component c in components) {
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				copyFields(c, cc);
				cc.owner = copy;
				copy.components.Add(cc);
				if (ReferenceEquals(c, transform)) {
					copy.transform = (Transform)cc;
				}
			}
			if (parent is not null) {
				copy.transform.attach(parent);
			}
			foreach (Transform child in transform) {
				child.gameObject.cloneInto(copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Copies the engine's own component state and the scripts' public fields, as a prefab
		/// keeps them.
		/// </summary>
		static void copyFields(Component from, Component to) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Object).Assembly)) {
						f.SetValue(to, f.GetValue(from));
					}
				}
			}
		}

		internal void wakeAll() {
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour m) {
					m.wake();
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.wakeAll();
			}
		}
	}
}
