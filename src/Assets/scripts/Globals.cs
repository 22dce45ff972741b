public class Globals {
	/// <summary>
	/// Counted from 1, while the stars array is indexed from 0.
	/// </summary>
	public static int selectedLevel = 1;
	public static int[] stars = new int[18]; //-1 locked, else the level's best stars
	public static int bestScore;
	public static bool shouldDisplayAd;
}
