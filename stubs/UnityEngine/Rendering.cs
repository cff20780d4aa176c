// Stand-in for the Unity engine: what the scripts ask of sprites, renderers, colliders, the camera,
// audio, the window and the application. Nothing is drawn or heard; the host reads the state.

namespace UnityEngine {
	public class Sprite : Object {
		public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component {
		Material current;
		bool own;

		/// <summary>
		/// Reading gives the renderer its own copy, so changes leave the loaded material alone.
		/// </summary>
		public Material material {
			get {
				if (!own && current != null) {
					current = new Material(current);
					own = true;
				}
				return current;
			}
			set {
				current = value;
				own = false;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
	}

	public class MeshRenderer : Renderer {
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = new Vector2(1, 1);
		public Vector2 offset { get; set; }
	}

	public class Camera : Behaviour {
		public Color backgroundColor { get; set; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
		}
	}

	public class AudioListener : Behaviour {
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application {
		/// <summary>
		/// Set by Quit for the host to stop; the process is left running.
		/// </summary>
		public static bool quitRequested { get; internal set; }

		public static void Quit() {
			quitRequested = true;
		}
	}
}
