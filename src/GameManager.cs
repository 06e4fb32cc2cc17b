using UnityEngine;

//made once at start and kept across scenes: holds what the screens hand on to each other
public class GameManager : MonoBehaviour {
	public enum TrafficPattern { PatternA, PatternB }

	public static GameMode gameMode;
	public static Airport airport;
	public static TrafficPattern trafficPattern;
	public static string chooseRunwayButtonA;
	public static string chooseRunwayButtonB;
	public static bool newVersionAvailable;

	//this build's switches: the direct-download build unlocks by key and offers its own updates
	public static bool enableMASiap = false;
	public static bool hideDirectDownloadUpdates = false;

	private static GameManager instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public static void startIntroMusic () {
		AudioSource introMusic = instance.GetComponent<AudioSource> ();
		if (!introMusic.isPlaying) {
			introMusic.Play ();
		}
	}
}
