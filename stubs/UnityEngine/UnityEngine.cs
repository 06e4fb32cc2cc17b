// Stand-in for Unity's scripting API (UnityEngine), not Unity: only the members that src/ calls, each doing for
// this code what Unity does, so that the scripts run under the example's player. The internal members are the
// player's hooks: the objects alive, the frame and PlayerPrefs' loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject kept = target as GameObject ?? ((Component)target).gameObject;
			kept.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();	// the objects alive: the scene's and the kept ones
		internal bool kept;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			AddComponent (typeof(RectTransform));	// these are UI screens: every transform is a RectTransform
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// an object of the unwritten scene has the component that the code asks for
		public T GetComponent<T> () where T : Component
		{
			return (T)components.FirstOrDefault (c => c is T) ?? (T)AddComponent (typeof(T));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();

		// the child of that name; the unwritten scene holds the child that the code names
		public Transform Find (string name)
		{
			Transform child = children.FirstOrDefault (c => c.gameObject.name == name);
			if (child == null) {
				child = new GameObject (name).transform;
				children.Add (child);
			}
			return child;
		}
	}

	public class RectTransform : Transform
	{
		internal bool moved;
		Vector2 position;

		public Vector2 anchoredPosition {
			get { return position; }
			set { position = value; moved = true; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal static double time;	// the player's clock in seconds, a sixtieth of a second a frame
		List<IEnumerator> coroutines = new List<IEnumerator> ();
		List<KeyValuePair<double, string>> invokes = new List<KeyValuePair<double, string>> ();

		public static void print (object message)
		{
			Debug.Log (message);
		}

		// runs the coroutine to its first yield at once, then on in the frames after
		public void StartCoroutine (IEnumerator routine)
		{
			coroutines.Add (routine);
			resume (routine);
		}

		public void Invoke (string methodName, float time)
		{
			invokes.Add (new KeyValuePair<double, string> (MonoBehaviour.time + time, methodName));
		}

		void resume (IEnumerator routine)
		{
			try {
				if (routine.MoveNext ())
					return;
			} catch (Exception e) {
				Debug.Log (e.GetType ().Name + ": " + e.Message);	// as in Unity, it is logged and ends that coroutine
			}
			coroutines.Remove (routine);
		}

		static bool waiting (IEnumerator routine)
		{
			WWW request = routine.Current as WWW;
			AsyncOperation operation = routine.Current as AsyncOperation;
			return (request != null && !request.isDone) || (operation != null && !operation.isDone);
		}

		// sends a message such as Awake, Start or Update, when the script has that method; an exception is logged
		internal void send (string method)
		{
			MethodInfo found = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				if (found != null)
					found.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		static List<MonoBehaviour> alive ()
		{
			return GameObject.all.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// one frame: a scene load asked for earlier, then Update, the coroutines and the Invokes that are due;
		// says whether anything is still pending
		internal static bool runFrame ()
		{
			SceneManager.advance ();
			foreach (MonoBehaviour behaviour in alive ())
				behaviour.send ("Update");
			foreach (MonoBehaviour behaviour in alive ())
				foreach (IEnumerator routine in behaviour.coroutines.ToArray ())
					if (!waiting (routine))
						behaviour.resume (routine);
			foreach (MonoBehaviour behaviour in alive ())
				foreach (KeyValuePair<double, string> invoke in behaviour.invokes.ToArray ())
					if (invoke.Key <= time) {
						behaviour.invokes.Remove (invoke);
						behaviour.send (invoke.Value);
					}
			time += 1 / 60.0;
			return SceneManager.pending != null || alive ().Any (b => b.coroutines.Count > 0 || b.invokes.Count > 0);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("the AudioSource of " + gameObject.name + " plays (no sound device here)");
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public enum KeyCode { Return, KeypadEnter }

	public static class Input
	{
		internal static KeyCode? pressed;	// the key that the player presses in this frame

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed == key;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return pressed == key;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		internal static bool quit;

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url + " (no browser here)");
		}

		public static void Quit ()
		{
			PlayerPrefs.Save ();
			quit = true;
		}
	}

	// kept in a plain text file, one key=value a line, in the working directory
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		internal static void load ()
		{
			values.Clear ();
			if (File.Exists (file))
				foreach (string line in File.ReadAllLines (file))
					if (line.Contains ('='))
						values[line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
		}

		public static void Save ()
		{
			File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static string GetString (string key)
		{
			string value;
			return values.TryGetValue (key, out value) ? value : "";
		}

		public static int GetInt (string key)
		{
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}

		public static float GetFloat (string key)
		{
			float value;
			float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value.ToString (CultureInfo.InvariantCulture);
		}
	}

	// an HTTP GET of the address; the game's servers are never called from here: the setting GAME_SERVER sends every
	// request to the stand-in server on this machine, keeping the path and query that the code wrote
	public class WWW
	{
		static readonly HttpClient client = new HttpClient (new HttpClientHandler { AutomaticDecompression = DecompressionMethods.All });
		volatile bool done;

		public static string server {
			get { return Environment.GetEnvironmentVariable ("GAME_SERVER") ?? "http://127.0.0.1:8086"; }
		}

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return done; } }

		public WWW (string url) : this (url, null, null)
		{
		}

		public WWW (string url, byte[] postData, Dictionary<string, string> headers)
		{
			text = "";
			HttpRequestMessage request = new HttpRequestMessage (HttpMethod.Get, server.TrimEnd ('/') + new Uri (url).PathAndQuery);
			if (headers != null)
				foreach (KeyValuePair<string, string> header in headers)
					request.Headers.TryAddWithoutValidation (header.Key, header.Value);
			fetch (request);
		}

		async void fetch (HttpRequestMessage request)
		{
			try {
				HttpResponseMessage response = await client.SendAsync (request);
				if (response.IsSuccessStatusCode)
					text = await response.Content.ReadAsStringAsync ();
				else
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
			done = true;
		}

		public static string EscapeURL (string s)
		{
			return WebUtility.UrlEncode (s);
		}
	}
}
