/*
 * Draws one level button. Awake finds its lock sprite, number label and three star sprites by
 * child name. lockLevel shows only the lock, and unlockLevel shows the label and stars.
 */
using UnityEngine;

public class LevelUnit : MonoBehaviour {
	
	private UISprite star1;
	private UISprite star2;
	private UISprite star3;


	private GameObject spriteLock;
	private GameObject labelLevelNo;

	private void Awake(){
		spriteLock = this.transform.Find("sprite_lock").gameObject;
		labelLevelNo = this.transform.Find("label_level_no").gameObject;

		star1 = 	this.transform.Find("star1").gameObject.GetComponent<UISprite>();
		star2 = 	this.transform.Find("star2").gameObject.GetComponent<UISprite>();
		star3 = 	this.transform.Find("star3").gameObject.GetComponent<UISprite>();
	}

	public void lockLevel(){
		spriteLock.SetActive(true);
		labelLevelNo.SetActive(false);

		star1.gameObject.SetActive(false);
		star2.gameObject.SetActive(false);
		star3.gameObject.SetActive(false);

	}

	public void unlockLevel() {
		spriteLock.SetActive(false);
		labelLevelNo.SetActive(true);

		star1.gameObject.SetActive(true);
		star2.gameObject.SetActive(true);
		star3.gameObject.SetActive(true);

		// Starts unlocked levels with empty stars; LevelManager then applies the saved count.
		setStar(0);
	}

	/// <summary>
	/// Fills stars from the left, e.g. 2 → first two full, third empty; values above 3 fill all, 0
	/// or less fill none.
	/// </summary>
	public void setStar(int stars){
		star1.spriteName = "star_empty";
		star2.spriteName = "star_empty";
		star3.spriteName = "star_empty";

		if(stars > 0){
			star1.spriteName = "star_full";
		}

		if(stars > 1){
			star2.spriteName = "star_full";
		}

		if(stars > 2){
			star3.spriteName = "star_full";
		}
	}
}
