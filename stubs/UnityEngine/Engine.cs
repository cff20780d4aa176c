// Stand-in for the Unity engine: the scene and its frame, as the host runs them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<GameObject> pendingDestroy = new List<GameObject>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static DateTime lastFrame = DateTime.MinValue;

		/// <summary>
		/// Active, living objects of the scene, parents before their children.
		/// </summary>
		public static List<GameObject> activeObjects() {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) {
				addActive(root, found);
			}
			return found;
		}

		static void addActive(GameObject g, List<GameObject> found) {
			if (g.activeSelf && !g.destroyed) {
				found.Add(g);
				foreach (Transform child in g.transform) {
					addActive(child.gameObject, found);
				}
			}
		}

		/// <summary>
		/// One frame: due Starts, 2-D triggers, Updates, then the frame's Destroys.
		/// </summary>
		public static void runFrame() {
			DateTime now = DateTime.Now;
			Time.deltaTime = lastFrame == DateTime.MinValue ? 0f : (float)(now - lastFrame).TotalSeconds;
			lastFrame = now;

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject g in activeObjects()) {
				foreach (Component c in g.components) {
					if (c is MonoBehaviour m) {
						behaviours.Add(m);
					}
				}
			}
			foreach (MonoBehaviour m in behaviours) {
				if (!m.started && runs(m)) {
					m.wake();
					m.started = true;
					m.send("Start");
				}
			}
			triggers();
			foreach (MonoBehaviour m in behaviours) {
				if (m.started && runs(m)) {
					m.send("Update");
				}
			}

			foreach (GameObject g in pendingDestroy.ToArray()) {
				destroyNow(g);
			}
			pendingDestroy.Clear();
			Input.endFrame();
		}

		static bool runs(MonoBehaviour m) {
			return m.enabled && m.gameObject.activeInHierarchy && m.gameObject.alive;
		}

		/// <summary>
		/// Each pair of enabled box colliders whose world boxes overlap now and did not on the last
		/// frame gets OnTriggerEnter2D on both sides.
		/// </summary>
		static void triggers() {
			List<BoxCollider2D> colliders = new List<BoxCollider2D>();
			foreach (GameObject g in activeObjects()) {
				BoxCollider2D box = g.GetComponent<BoxCollider2D>();
				if (box is not null && box.enabled && g.alive) {
					colliders.Add(box);
				}
			}
			HashSet<(int, int)> nowTouching = new HashSet<(int, int)>();
			List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (overlap(colliders[i], colliders[j])) {
						(int, int) key = (Math.Min(colliders[i].id, colliders[j].id), Math.Max(colliders[i].id, colliders[j].id));
						nowTouching.Add(key);
						if (!touching.Contains(key)) {
							entered.Add((colliders[i], colliders[j]));
						}
					}
				}
			}
			touching = nowTouching;
			foreach ((BoxCollider2D a, BoxCollider2D b) in entered) {
				enter(a, b);
				enter(b, a);
			}
		}

		/// <summary>
		/// Boxes are compared axis-aligned from position, offset and scale, with rotation ignored,
		/// which Unity's collider takes into account.
		/// </summary>
		static bool overlap(BoxCollider2D a, BoxCollider2D b) {
			Vector3 scaleA = a.transform.lossyScale, scaleB = b.transform.lossyScale;
			float dx = a.transform.position.x + a.offset.x * scaleA.x - b.transform.position.x - b.offset.x * scaleB.x;
			float dy = a.transform.position.y + a.offset.y * scaleA.y - b.transform.position.y - b.offset.y * scaleB.y;
			return Math.Abs(dx) < (Math.Abs(a.size.x * scaleA.x) + Math.Abs(b.size.x * scaleB.x)) / 2
				&& Math.Abs(dy) < (Math.Abs(a.size.y * scaleA.y) + Math.Abs(b.size.y * scaleB.y)) / 2;
		}

		static void enter(BoxCollider2D self, BoxCollider2D other) {
			if (!self.gameObject.alive || !other.gameObject.alive) {
				return;
			}
			foreach (Component c in self.gameObject.components.ToArray()) {
				// Only enabled scripts get the message here, unlike Unity, which also sends
				// trigger messages to disabled MonoBehaviours.
				if (c is MonoBehaviour m && m.enabled) {
					m.send("OnTriggerEnter2D", other);
				}
			}
		}

		static void destroyNow(GameObject g) {
			if (g.destroyed) {
				return;
			}
			g.transform.detach();
			markDestroyed(g);
		}

		static void markDestroyed(GameObject g) {
			g.destroyed = true;
			foreach (Transform child in g.transform) {
				markDestroyed(child.gameObject);
			}
		}

		/// <summary>
		/// Empties the scene, the registered resources and the input, so a run starts afresh.
		/// </summary>
		public static void reset() {
			roots.Clear();
			pendingDestroy.Clear();
			touching.Clear();
			lastFrame = DateTime.MinValue;
			Resources.clear();
			Input.clear();
			Application.quitRequested = false;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}
}
