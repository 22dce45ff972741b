/*
 * Tracks each level's stars in Globals.stars, where -1 means locked and 0–3 is the best result,
 * and saves each change through SaveManager. Start shows the level buttons as locked or unlocked
 * from saved data, and always unlocks the first level.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject levelsPanel;
	private LevelUnit[] levels;

	void Start () {
		levels = levelsPanel.GetComponentsInChildren<LevelUnit>();
		
		Globals.stars = SaveManager.LoadLevelStars();
		if(Globals.stars[0]==-1){
			SaveStars(0,0);
		}

		for(int i=0;i<Globals.stars.Length;i++){
			if(Globals.stars[i]==-1){
				levels[i].lockLevel();
			}else{
				levels[i].unlockLevel();
				levels[i].setStar(Globals.stars[i]);

			}
		}
	
	}

	/// <summary>
	/// The 1-based selectedLevel is the 0-based slot of the next level; saving 0 there turns -1
	/// into 0, which unlocks it.
	/// </summary>
	public static void UnlockNextLevel(){
		if(Globals.selectedLevel==18) return;
		SaveStars(Globals.selectedLevel,0);
	}
	public void SelectLevel(GameObject lvlObj){
		string nameOfObject = lvlObj.name;
		// Drops the first six characters of the button's name and parses the rest as the 1-based
		// level number; locked levels don't load.
		Globals.selectedLevel = int.Parse(nameOfObject.Remove(0,6));
		if(Globals.stars[Globals.selectedLevel-1]!=-1){
			Application.LoadLevel("loader");
		}
	}

	public static void GiveStarsToCurrent(int stars){
		SaveStars(Globals.selectedLevel-1, stars);
	}

	/// <summary>
	/// Keeps the maximum, so a weaker replay never lowers saved stars.
	/// </summary>
	public static void SaveStars(int levelArrayOrder, int stars){
		SaveManager.SaveLevelStars(levelArrayOrder, Mathf.Max(Globals.stars[levelArrayOrder], stars));
		Globals.stars[levelArrayOrder] = Mathf.Max(Globals.stars[levelArrayOrder], stars);
	}
}
