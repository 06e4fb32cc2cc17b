/// <summary>
/// Kinds of level play, kept in GameManager.gameMode across scenes.
/// </summary>
public enum GameMode {
	buildingTraffic,
	timeTrial,
	continuousPlay,
	move100,
	fire,
	largeFire
}
