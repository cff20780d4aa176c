// Stand-in for the Unity engine: assets by path, registered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Paths are case-insensitive; null where nothing was registered.
		/// </summary>
		public static Object Load(string path) {
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}

		/// <summary>
		/// A registered prefab is taken out of the scene.
		/// </summary>
		public static void register(string path, Object asset) {
			assets[path] = asset;
			if (asset is GameObject g) {
				g.transform.detach();
			}
		}

		internal static void clear() {
			assets.Clear();
		}
	}
}
