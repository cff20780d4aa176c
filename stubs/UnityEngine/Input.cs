// Stand-in for the Unity engine: keyboard input, with the held keys set by the host.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Escape
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		/// <summary>
		/// True only on the frame the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) {
			return held.Contains(key) && !heldLastFrame.Contains(key);
		}

		public static void setKey(KeyCode key, bool down) {
			if (down) {
				held.Add(key);
			} else {
				held.Remove(key);
			}
		}

		internal static void endFrame() {
			heldLastFrame = new HashSet<KeyCode>(held);
		}

		internal static void clear() {
			held.Clear();
			heldLastFrame.Clear();
		}
	}
}
