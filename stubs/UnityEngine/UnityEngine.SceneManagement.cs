// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), not Unity: a load happens on a later frame,
// replaces the scene (its objects, their coroutines and Invokes end) and tells the player which scene is loaded.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		internal static Action<string> loader;	// the player, which builds the loaded scene's objects
		internal static AsyncOperation pending;

		public static void LoadScene (string sceneName)
		{
			LoadSceneAsync (sceneName, LoadSceneMode.Single).progress = 0.9f;
		}

		public static void LoadScene (string sceneName, LoadSceneMode mode)
		{
			LoadScene (sceneName);
		}

		public static AsyncOperation LoadSceneAsync (string sceneName, LoadSceneMode mode)
		{
			pending = new AsyncOperation { scene = sceneName };
			return pending;
		}

		// at a frame's start: an asked-for scene is read in one frame and replaces the scene in the next
		internal static void advance ()
		{
			AsyncOperation operation = pending;
			if (operation == null)
				return;
			if (operation.progress < 0.9f) {
				operation.progress = 0.9f;
				return;
			}
			pending = null;
			GameObject.all.RemoveAll (o => !o.kept);
			loader (operation.scene);
			operation.progress = 1;
			operation.isDone = true;
		}
	}
}
