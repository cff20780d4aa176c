// Stand-in for the Unity engine: position, scale, rotation and the parent-child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		Vector3 local = Vector3.zero;
		Vector3 scale = Vector3.one;
		Vector3 rotation = Vector3.zero;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition {
			get { return local; }
			set { local = value; }
		}

		/// <summary>
		/// The world position: children move with their parent.
		/// </summary>
		public Vector3 position {
			get { return parentTransform is null ? local : parentTransform.position + local; }
			set { local = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}

		internal Vector3 lossyScale {
			get {
				Vector3 s = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * scale.x, s.y * scale.y, s.z * scale.z);
			}
		}

		public Vector3 eulerAngles {
			get { return rotation; }
			set { rotation = value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// Keeps the world position; without a parent the object is a root of the scene.
		/// </summary>
		public void SetParent(Transform newParent) {
			Vector3 world = position;
			detach();
			if (newParent is not null) {
				attach(newParent);
			} else {
				Engine.roots.Add(gameObject);
			}
			position = world;
		}

		internal void attach(Transform newParent) {
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		internal void detach() {
			if (parentTransform is not null) {
				parentTransform.children.Remove(this);
				parentTransform = null;
			} else {
				Engine.roots.Remove(gameObject);
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	/// <summary>
	/// The transform of UI objects.
	/// </summary>
	public class RectTransform : Transform {
	}
}
