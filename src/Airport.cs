/// <summary>
/// The airports; Player's end command works only in a scene named after one.
/// </summary>
public enum Airport {
	KingstonJamaica,
	TorontoIsland,
	RockyMountain,
	LaGuardia,
	Vancouver,
	Castlegar,
	LosAngeles,
	Boston
}
