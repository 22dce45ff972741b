/*
 * Stores each level's stars, the money and the best score in PlayerPrefs. Level i's stars live
 * under "stars_" + i, and a key that is not set reads as -1, meaning locked.
 */
using UnityEngine;

public class SaveManager {
	public static int[] LoadLevelStars(){
		int[] stars = new int[18];
		for(int i=0;i<stars.Length;i++){
			stars[i] = PlayerPrefs.GetInt("stars_" + i, -1);
		}
		return stars;
	}

	public static void SaveLevelStars(int levelArrayOrder, int stars){
		PlayerPrefs.SetInt("stars_" + levelArrayOrder, stars);
	}

	public static void AddMoney(int amount){
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + amount);
	}

	public static void SaveBestScore(){
		PlayerPrefs.SetInt("bestScore", Globals.bestScore);
	}
}
