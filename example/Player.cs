// Plays the Unity player's part for the scripts of src/: it builds the scenes that this code holds, runs the frames
// and takes the player's commands, one a line (see the README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
	// the scenes that this code holds; any other scene that the code loads is not in this code and loads empty
	static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type> {
		{ "Intro", typeof(UIControl_Intro) },
		{ "Instructions", typeof(Instructions) },
		{ "Instructions2", typeof(Instructions2) },
		{ "Instructions3", typeof(Instructions3) },
		{ "Instructions4", typeof(Instructions4) },
		{ "Tutorial", typeof(UIControl_tutorial) },
		{ "FreeVersion", typeof(UIControl_FreeVersion) },
		{ "PlayingLimitedVersion", typeof(UIControl_PlayingLimitedVersion) },
		{ "ChooseLevel", typeof(UIControl_ChooseLevel) },
		{ "ChooseTrafficPattern", typeof(UIControl_ChooseTrafficPattern) },
		{ "LocalHighScores", typeof(LocalHighScores) },
		{ "SubmitScore", typeof(SubmitScore) },
	};

	public string scene;
	public MonoBehaviour controller;

	// loads PlayerPrefs, creates the GameManager object, then loads Intro
	public Player ()
	{
		GameObject.all.Clear ();
		SceneManager.pending = null;
		Application.quit = false;
		PlayerPrefs.load ();
		SceneManager.loader = load;
		place (typeof(GameManager), "GameManager");
		SceneManager.LoadScene ("Intro");
		runFrames ();
	}

	void load (string name)
	{
		scene = name;
		Type type;
		controller = scenes.TryGetValue (name, out type) ? place (type, name) : null;
	}

	// puts the script on a new object, gives each of its public object fields a new object named after the field
	// (the scene's content), then calls Awake and Start
	static MonoBehaviour place (Type type, string name)
	{
		MonoBehaviour script = (MonoBehaviour)new GameObject (name).AddComponent (type);
		foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (field.FieldType == typeof(GameObject))
				field.SetValue (script, new GameObject (field.Name));
			else if (typeof(Component).IsAssignableFrom (field.FieldType))
				field.SetValue (script, new GameObject (field.Name).AddComponent (field.FieldType));
		}
		script.send ("Awake");
		script.send ("Start");
		return script;
	}

	public void runFrames ()
	{
		while (MonoBehaviour.runFrame ()) {
		}
	}

	public void run (string command)
	{
		string[] words = command.Trim ().Split (' ');
		FieldInfo inputField = controller == null ? null : controller.GetType ().GetField ("inputField");
		if (words[0] == "type" && inputField != null) {
			((InputField)inputField.GetValue (controller)).text = command.Trim ().Substring (4).Trim ();
		} else if (words[0] == "key" && words.Length == 2 && Enum.IsDefined (typeof(KeyCode), words[1])) {
			Input.pressed = (KeyCode)Enum.Parse (typeof(KeyCode), words[1]);
			MonoBehaviour.runFrame ();
			Input.pressed = null;
		} else if (words[0] == "end" && words.Length == 4 && Enum.IsDefined (typeof(Airport), scene)) {
			Stats.sessionScore = int.Parse (words[1]);
			Stats.sessionLandings = int.Parse (words[2]);
			Stats.sessionTakeoffs = int.Parse (words[3]);
			SceneManager.LoadScene ("SubmitScore");
		} else if (controller != null && controller.GetType ().GetMethod (words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) != null) {
			controller.send (words[0]);
		} else {
			Console.WriteLine ("no such command in " + scene + ": " + command);
		}
		runFrames ();
		show ();
	}

	// prints the screen: the scene's name, then each field with its state and the children that the code found
	public void show ()
	{
		Console.WriteLine ("[" + scene + "]" + (controller == null ? " (not in this code)" : ""));
		if (controller == null)
			return;
		describe (controller.gameObject, "  ");
		foreach (FieldInfo field in controller.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue (controller);
			if (value is Component)
				describe (((Component)value).gameObject, "  ");
			else if (value is GameObject)
				describe ((GameObject)value, "  ");
		}
	}

	static void describe (GameObject shown, string indent)
	{
		bool visible = shown.activeSelf && shown.components.OfType<Behaviour> ().All (b => b.enabled);
		string line = indent + shown.name + ": " + (visible ? "shown" : "hidden");
		foreach (Component part in shown.components) {
			if (part is Text)
				line += " \"" + ((Text)part).text + "\"";
			else if (part is InputField)
				line += " input \"" + ((InputField)part).text + "\"";
			else if (part is Image)
				line += " fill " + ((Image)part).fillAmount;
			else if (part is RectTransform && ((RectTransform)part).moved)
				line += " at " + ((RectTransform)part).anchoredPosition;
		}
		Console.WriteLine (line);
		foreach (Transform child in shown.transform.children)
			describe (child.gameObject, indent + "  ");
	}
}
