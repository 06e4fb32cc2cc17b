//the figures of the session that a level fills and the score screen reads
public class Stats {
	public static int sessionScore;
	public static int sessionLandings;
	public static int sessionTakeoffs;
}
