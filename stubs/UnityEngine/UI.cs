// Stand-in for the Unity engine: the UI components and the events their listeners hang on.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public class UnityEvent {
		List<Action> listeners = new List<Action>();

		public void AddListener(Action call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (Action call in listeners.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T> {
		List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call) {
			listeners.Add(call);
		}

		public void Invoke(T value) {
			foreach (Action<T> call in listeners.ToArray()) {
				call(value);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; } = "";
	}

	public class Button : Behaviour {
		public bool interactable { get; set; } = true;
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Slider : Behaviour {
		float current;

		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

		/// <summary>
		/// Setting a new value calls the listeners.
		/// </summary>
		public float value {
			get { return current; }
			// The stub stores any value without clamping it, unlike Unity's Slider, which keeps
			// the value between its minimum and maximum.
			set {
				if (value != current) {
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}
