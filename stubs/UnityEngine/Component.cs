// Stand-in for the Unity engine: components, behaviours and the scripts' messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		internal override bool isDestroyed {
			get { return owner is not null && owner.isDestroyed; }
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return owner.GetComponent(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// Awake, Start, Update and OnTriggerEnter2D are found by name, whatever their access.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		[NonSerialized] bool awoken;
		[NonSerialized] internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		internal void wake() {
			if (!awoken) {
				awoken = true;
				send("Awake");
			}
		}

		/// <summary>
		/// As in the engine, a script's exception is logged and the frame goes on.
		/// </summary>
		internal void send(string message, params object[] args) {
			MethodInfo method;
			if (!messages.TryGetValue((GetType(), message), out method)) {
				method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[(GetType(), message)] = method;
			}
			try {
				method?.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(GetType().Name + "." + message + ": " + e.InnerException);
			}
		}
	}
}
