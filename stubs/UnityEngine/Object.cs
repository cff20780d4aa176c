// Stand-in for the Unity engine: the base of every engine object, with Instantiate and Destroy.
using System;

namespace UnityEngine {
	public class Object {
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		[NonSerialized] string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool isDestroyed {
			get { return false; }
		}

		// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.isDestroyed;
			bool bNull = b is null || b.isDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : other == null && isDestroyed;
		}

		public override int GetHashCode() {
			return id;
		}

		/// <summary>
		/// Clones a GameObject with its children and components into the scene as a root object,
		/// then wakes its behaviours.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject copy = ((GameObject)original).cloneInto(null);
			Engine.roots.Add(copy);
			copy.wakeAll();
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		/// <summary>
		/// Takes effect at the end of the frame; until then the object can still be found.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject g = obj as GameObject;
			if (g is not null) {
				g.destroyPending = true;
				Engine.pendingDestroy.Add(g);
			}
		}
	}
}
