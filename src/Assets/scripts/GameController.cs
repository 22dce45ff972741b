/*
 * Runs one timed coin-collecting level. Awake spawns the chosen car at the spawn point for the
 * level's theme, loads the level's time limit and star thresholds, sets the lighting, and freezes
 * time until the quest screen is dismissed. FixedUpdate counts the timer down while playing. When
 * time runs out, it banks the collected coins and updates the best score, and after a short delay
 * it works out the stars, records them through LevelManager and animates them. A fully watched
 * rewarded video puts the game back into PLAYING with 20 more seconds.
 */
using UnityEngine;
using System.Collections;
public class GameController : MonoBehaviour {
	public enum GameState{
		QUEST_SCREEN,
		PLAYING, 
		GAME_OVER
	}
	
	/// <summary>
	/// Static, so the value outlives a scene reload; Start sets it back to QUEST_SCREEN each time
	/// the scene loads.
	/// </summary>
	public static GameState gameState;

	private RCCCarControllerV2 carController;

	private bool isPaused;
	/// <summary>
	/// SetLevelProperties replaces this for levels 1–18; any other level keeps 10 seconds and zero
	/// star targets.
	/// </summary>
	private float timeLeft = 10f; //time that remains
	//settings
	private int targetCoins;
	/// <summary>
	/// Coins needed for one, two and three stars; the three-star value is also the denominator
	/// shown in the coin label.
	/// </summary>
	private float targetCoinStar1;
	private float targetCoinStar2;
	private float targetCoinStar3;

	/// <summary>
	/// coins is the level total used for stars; coinsToAdd is the part not yet banked with
	/// SaveManager, cleared after each bank so a continued run banks only new pickups.
	/// </summary>
	private int coins = 0;
	private int coinsToAdd = 0;
	private int score = 0;

	/// <summary>
	/// Picks the prefab "cars/car{n}" from Resources; static, so it is set before this scene loads.
	/// </summary>
	public static int carToLoad = 1;
	
	public UILabel labelGemPlus5;
	public UILabel labelTotalCoins;
	public UILabel labelCoins;
	public UILabel labelTimeLeft;
	public UILabel labelScore;
	public UILabel labelFinalScore;
	
	public GameObject gameOverMenu;
	public GameObject pauseMenu;
	public GameObject continueButton;
	
	public GameObject questScreen;
	public GameObject hud;

	public GameObject navButtons;
	public GameObject navButtonsWithNext;

	public CarSpawnPoint[] carSpawnPoints;
	public CoinSpawnPoint[] coinSpawnPoints;
	public GemSpawnPoint[] gemSpawnPoints;

	public UIWidget star1;
	public UIWidget star2;
	public UIWidget star3;

	public UILabel label_target_star1;
	public UILabel label_target_star2;
	public UILabel label_target_star3;

	public UILabel label_level_no;
	public UILabel label_level_time;

	public GameObject label_failed;
	public GameObject panel_stars;
	public Light sunLight;
	static SimpleTween.Callback bp = null;


	private void Awake(){
		// Spawn points are collected from named scene containers, replacing any array assigned in
		// the inspector.
		coinSpawnPoints = GameObject.Find("COIN_SPAWN_POINTS").GetComponentsInChildren<CoinSpawnPoint>();
		gemSpawnPoints = GameObject.Find("GEM_SPAWN_POINTS").GetComponentsInChildren<GemSpawnPoint>();

		GameObject carToBeInstantiated = Resources.Load("cars/car"+carToLoad) as GameObject;
		// Levels cycle through four themes, e.g. level 1 → 0, level 5 → 0, level 6 → 1; the index
		// picks both the car spawn point and the lighting, so carSpawnPoints needs at least four
		// entries.
		int currentTheme = (Globals.selectedLevel-1) %4;
		if(carToBeInstantiated!=null){
			carSpawnPoints[currentTheme].instantiate(carToBeInstantiated);
		}

		// Must run before the labels below, which print timeLeft and the targets.
		SetLevelProperties();
		setAmbient(currentTheme);

		label_level_no.text = "LEVEL " + Globals.selectedLevel;
		label_level_time.text = "TIME: " + timeLeft + " sec.";
		label_target_star1.text = "" + targetCoinStar1;
		label_target_star2.text = "" + targetCoinStar2;
		label_target_star3.text = "" + targetCoinStar3;

		labelCoins.text = "0/" + targetCoinStar3;

		//pause the game
		Time.timeScale = 0;
	}
	
	private void Start() {
		// Start runs after every Awake, so the car spawned in Awake already exists when the Player
		// tag is looked up.
		carController = GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>();
		gameState = GameState.QUEST_SCREEN;

		// Pickups spawn while timeScale is still 0 from Awake; gameplay waits for
		// questScreenOkPressed.
		InstantiateCoins();
		InstantiateGems();
	}


	private void InstantiateCoins(){
		for(int i=0;i<coinSpawnPoints.Length;i++){
			coinSpawnPoints[i].instantiate();
		}
	}

	private void InstantiateGems(){
		for(int i=0;i<gemSpawnPoints.Length;i++){
			gemSpawnPoints[i].instantiate();
		}
	}

	/// <summary>
	/// Applies lighting for theme 0–3; other values change nothing. Themes 0–2 hide the object
	/// named "Far", theme 2 turns fog off, and theme 3 switches the sun light off.
	/// </summary>
	private void setAmbient(int no){

		if(no==0){
			GameObject.Find("Far").SetActive(false);

			RenderSettings.ambientSkyColor = new Color(0.46f, 0.415f, 0.2f);
			sunLight.color = new Color(1f, 0.9f, 0.5f);
			sunLight.transform.rotation = Quaternion.Euler(45f, -130f, 0f);

			RenderSettings.fogColor = new Color(0.164f, 0.64f, 0.58f);
		}else if(no==1){
			GameObject.Find("Far").SetActive(false);

			RenderSettings.ambientSkyColor = new Color(0.4588235f, 0.4470588f, 0.5882353f);
			sunLight.color = new Color(0.8235294f, 0.8156863f, 0.5764706f);
			sunLight.shadowStrength = 1f;
			sunLight.transform.rotation = Quaternion.Euler(150f, -51f, 0f);
			
			RenderSettings.fogColor = new Color(1f, 1f, 1f);
		}else if(no==2){
			GameObject.Find("Far").SetActive(false);

			RenderSettings.ambientSkyColor = new Color(0.9176471f, 0.8666667f, 0.6980392f);
			sunLight.color = new Color(1, 0.9843137f, 0.4941176f);
			sunLight.transform.rotation = Quaternion.Euler(64f, 145f, 0f);
			sunLight.shadowStrength = 1f;
			RenderSettings.fog = false;


		}else if(no==3){
			RenderSettings.ambientSkyColor = new Color(0.18f, 0.2f, 0.37f);
			sunLight.gameObject.SetActive(false);

			RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f);
		}
	}

	/// <summary>
	/// Lookup for levels 1–18, grouped in threes that share thresholds while the time shrinks
	/// inside each group, e.g. level 4 gets 55 s and 35/45/60 coins.
	/// </summary>
	void SetLevelProperties(){
		if(Globals.selectedLevel==1){
			timeLeft = 60f; 
			targetCoinStar1 = 30;
			targetCoinStar2 = 40;
			targetCoinStar3 = 55;
		}else if(Globals.selectedLevel==2){
			timeLeft = 55f;
			targetCoinStar1 = 30;
			targetCoinStar2 = 40;
			targetCoinStar3 = 55;
		}else if(Globals.selectedLevel==3){
			timeLeft = 45f;
			targetCoinStar1 = 30;
			targetCoinStar2 = 40;
			targetCoinStar3 = 55;
		}else if(Globals.selectedLevel==4){
			timeLeft = 55f; 
			targetCoinStar1 = 35;
			targetCoinStar2 = 45;
			targetCoinStar3 = 60;
		}else if(Globals.selectedLevel==5){
			timeLeft = 50f; 
			targetCoinStar1 = 35;
			targetCoinStar2 = 45;
			targetCoinStar3 = 60;
		}else if(Globals.selectedLevel==6){
			timeLeft = 45f; 
			targetCoinStar1 = 35;
			targetCoinStar2 = 45;
			targetCoinStar3 = 60;
		}else if(Globals.selectedLevel==7){
			timeLeft = 50f; 
			targetCoinStar1 = 40;
			targetCoinStar2 = 50;
			targetCoinStar3 = 65;
		}else if(Globals.selectedLevel==8){
			timeLeft = 45f; 
			targetCoinStar1 = 40;
			targetCoinStar2 = 50;
			targetCoinStar3 = 65;
		}else if(Globals.selectedLevel==9){
			timeLeft = 40f; 
			targetCoinStar1 = 40;
			targetCoinStar2 = 50;
			targetCoinStar3 = 65;
		}else if(Globals.selectedLevel==10){
			timeLeft = 50f; 
			targetCoinStar1 = 45;
			targetCoinStar2 = 55;
			targetCoinStar3 = 70;
		}else if(Globals.selectedLevel==11){
			timeLeft = 45f; 
			targetCoinStar1 = 45;
			targetCoinStar2 = 55;
			targetCoinStar3 = 70;
		}else if(Globals.selectedLevel==12){
			timeLeft = 40f; 
			targetCoinStar1 = 45;
			targetCoinStar2 = 55;
			targetCoinStar3 = 70;
		}else if(Globals.selectedLevel==13){
			timeLeft = 45f; 
			targetCoinStar1 = 45;
			targetCoinStar2 = 55;
			targetCoinStar3 = 75;
		}else if(Globals.selectedLevel==14){
			timeLeft = 40f; 
			targetCoinStar1 = 45;
			targetCoinStar2 = 55;
			targetCoinStar3 = 75;
		}else if(Globals.selectedLevel==15){
			timeLeft = 35f; 
			targetCoinStar1 = 45;
			targetCoinStar2 = 55;
			targetCoinStar3 = 75;
		}else if(Globals.selectedLevel==16){
			timeLeft = 40f; 
			targetCoinStar1 = 50;
			targetCoinStar2 = 65;
			targetCoinStar3 = 90;
		}else if(Globals.selectedLevel==17){
			timeLeft = 35f; 
			targetCoinStar1 = 50;
			targetCoinStar2 = 65;
			targetCoinStar3 = 90;
		}else if(Globals.selectedLevel==18){
			timeLeft = 30f; 
			targetCoinStar1 = 50;
			targetCoinStar2 = 65;
			targetCoinStar3 = 90;
		}


	}

	/// <summary>
	/// Escape toggles pause during play; in any other state it returns to the menu.
	/// </summary>
	private void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(gameState==GameState.PLAYING){
				pausePressed();
			}else{
				menuPressed();
			}
		}
	}

	/// <summary>
	/// FixedUpdate is driven by scaled time, so lowering timeScale to pause also stalls the
	/// countdown.
	/// </summary>
	private void FixedUpdate(){
		if(gameState==GameState.PLAYING){
			timeLeft -= Time.deltaTime; //count time
			labelTimeLeft.text = "" + timeLeft.ToString("f1"); //show time

			// Runs once per timeout because gameState leaves PLAYING straight away.
			if(timeLeft < 0){
				gameState = GameState.GAME_OVER;
				gameOverMenu.SetActive(true);
				
				labelTotalCoins.text = coins.ToString();
				labelFinalScore.text = score.ToString();
				
				// Banking and then zeroing coinsToAdd keeps a continued run from paying out the
				// same coins twice.
				SaveManager.AddMoney(coinsToAdd);
				
				coinsToAdd = 0;
				
				// Score grows only from coins (10 each); gems add coins but no score.
				if(score > Globals.bestScore){
					Globals.bestScore = score;
					SaveManager.SaveBestScore();
				}
				
				carController.resetSpeed();

				TPAdmobManager.ShowTopBanner(false);

				// timeScale is still 1 here, so the 0.48 s wait passes at normal speed.
				StartCoroutine(waitAndShowAd());
			}
		}
	}

	IEnumerator waitAndShowAd(){
		yield return new WaitForSeconds(0.48f);

		//show popup ad
		PopupAdManager.ShowPopupAd();
		// The game is then almost frozen; the star tweens use real time, so they still play.
		Time.timeScale = 0.000001f;

		PlayStars(calculateStars());		

	}
	

	
	/// <summary>
	/// Counts thresholds met, e.g. level 1 with 42 coins: 42 ≥ 30 and ≥ 40 but &lt; 55 gives 2
	/// stars. It also records the stars (LevelManager keeps the maximum), unlocks the next level
	/// and shows the Next buttons when there is at least one star, and offers the continue button
	/// only below three stars when a video is available.
	/// </summary>
	private int calculateStars(){
		int stars=0;
		if(coins>=targetCoinStar1) stars++;
		if(coins>=targetCoinStar2) stars++;
		if(coins>=targetCoinStar3) stars++;
		LevelManager.GiveStarsToCurrent(stars);

		if(stars>0){
			navButtonsWithNext.SetActive(true);
			label_failed.SetActive(false);

			LevelManager.UnlockNextLevel();
			
			panel_stars.SetActive(true);
		}else{
			navButtons.SetActive(true);
			label_failed.SetActive(true);
			panel_stars.SetActive(false);
		}
		
		
		Debug.Log ("stars:" + stars);
		
		if(stars==3){
			Debug.Log("continueButton.SetActive: false");
			continueButton.SetActive(false);
		}
		else{
			continueButton.SetActive(VideoAdManager.IsVideoAvailable());
			Debug.Log("continueButton.SetActive?");
		}
		return stars;
	}

	private void PlayStars(int starsNo){
		PlayFirstStar(starsNo);
	}

	/// <summary>
	/// Stars play as a chain: each star's fade completion starts the next one, and each step stops
	/// once starsNo is reached. Every star shrinks to scale 1 and fades in over 0.5 s of real time;
	/// only the first waits 0.4 s.
	/// </summary>
	private void PlayFirstStar(int starsNo){
		if(starsNo<1) return;
		SimpleTween.SimpleTweener.AddTween<Vector3>
			(
				()=> {
					return star1.transform.localScale;
				},
				(x)=> {
					star1.transform.localScale = x;
				},
				new Vector3(1f, 1f, 1f), 0.5f)
			.Delay(0.4f)
			.UseRealTime(true)
			.Ease(SimpleTween.Easing.EaseIn);
		
		SimpleTween.SimpleTweener.AddTween<float>
			(
				()=> {
					return star1.alpha;
				},
				(x)=> {
					star1.alpha = x;
				},
				1f, 0.5f)
			.Delay(0.4f)
			.UseRealTime(true)
			.Ease(SimpleTween.Easing.EaseIn)
			.OnCompleted((
				()=>{
					PlaySecondStar(starsNo);
					SoundManager.PlayTrink(0.9f);
				})
			);
	}
	
	/// <summary>
	/// Started only from the first star's completion callback.
	/// </summary>
	private void PlaySecondStar(int starsNo){
		if(starsNo<2) return;
		SimpleTween.SimpleTweener.AddTween<Vector3>
			(
				()=> {
					return star2.transform.localScale;
				},
				(x)=> {
					star2.transform.localScale = x;
				},
				new Vector3(1f, 1f, 1f), 0.5f)
			.UseRealTime(true)
			.Ease(SimpleTween.Easing.EaseIn);
		
		SimpleTween.SimpleTweener.AddTween<float>
			(
				()=> {
					return star2.alpha;
				},
				(x)=> {
					star2.alpha = x;
				},
				1f, 0.5f)
			.UseRealTime(true)
			.Ease(SimpleTween.Easing.EaseIn)
			.OnCompleted((
				()=>{
					PlayThirdStar(starsNo);
					SoundManager.PlayTrink(1f);
					})
				);
	}
	
	/// <summary>
	/// Last link of the chain; its completion only plays the sound.
	/// </summary>
	private void PlayThirdStar(int starsNo){
		if(starsNo<3) return;
		SimpleTween.SimpleTweener.AddTween<Vector3>
			(
				()=> {
					return star3.transform.localScale;
				},
				(x)=> {
					star3.transform.localScale = x;
				},
				new Vector3(1f, 1f, 1f), 0.5f)
			.UseRealTime(true)
			.Ease(SimpleTween.Easing.EaseIn);
		
		SimpleTween.SimpleTweener.AddTween<float>
			(
				()=> {
					return star3.alpha;
				},
				(x)=> {
					star3.alpha = x;
				},
				1f, 0.5f)
			.UseRealTime(true)
			.Ease(SimpleTween.Easing.EaseIn)
			.OnCompleted((
				()=>{
					SoundManager.PlayTrink(1.1f);
				})
			);
	}

	/// <summary>
	/// Restores the star widgets to scale 3.5 and alpha 0, so the next game over animates them
	/// again.
	/// </summary>
	private void resetStars(){
		star1.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
		star2.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
		star3.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);

		star1.alpha = 0;
		star2.alpha = 0;
		star3.alpha = 0;
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps static events from calling a destroyed
	/// controller after a scene change.
	/// </summary>
	private void OnEnable(){
		AdColony.OnVideoFinished += didCompleteAdcolonyVideoEvent;
		VideoAdManager.unityAdsFinishedEvent += didCompleteUnityAdsVideoEvent;
	}
	
	private void OnDisable(){
		AdColony.OnVideoFinished -= didCompleteAdcolonyVideoEvent;
		VideoAdManager.unityAdsFinishedEvent -= didCompleteUnityAdsVideoEvent;
	}
	
	void didCompleteAdcolonyVideoEvent(bool watchedFull){
		didCompleteRewardedVideoEvent (watchedFull);
	}
	/// <summary>
	/// This event carries no watched flag, so it counts as a full view.
	/// </summary>
	void didCompleteUnityAdsVideoEvent(){
		didCompleteRewardedVideoEvent(true);
	}

	/// <summary>
	/// Acts only on full views in the "game" scene. It resumes play with 20 seconds while keeping
	/// coins and score, so the next game over rates the combined total. The continue button stays
	/// hidden until calculateStars decides on it again.
	/// </summary>
	void didCompleteRewardedVideoEvent (bool watchedFull){
		if(!watchedFull) return;
		if(Application.loadedLevelName=="game"){
		gameState = GameState.PLAYING;
		gameOverMenu.SetActive(false);
		timeLeft = 20;
		Time.timeScale = 1;

		TPAdmobManager.HideBanner();

		resetStars();

		continueButton.SetActive(false);
		}
	}

	#region menu clicks
	/// <summary>
	/// The "loader" scene immediately loads "game", which rebuilds the level. timeScale is reset
	/// because a frozen value would carry into the new scene.
	/// </summary>
	public void restartPressed(){
		Application.LoadLevel("loader");
		Time.timeScale = 1;
	}

	public void menuPressed(){
		Application.LoadLevel("menu");
		Time.timeScale = 1;
	}

	/// <summary>
	/// Only reachable from the Next buttons, which calculateStars shows when at least one star was
	/// earned.
	/// </summary>
	public void nextLevelPressed(){
		Globals.selectedLevel++;
		Time.timeScale = 1;
		Application.LoadLevel("loader");
	}
	/// <summary>
	/// Toggles pause; the pause menu and banner follow isPaused.
	/// </summary>
	public void pausePressed(){
		isPaused = !isPaused;
		pauseMenu.SetActive(isPaused);
		if(isPaused){
			Time.timeScale = 0.000001f;
			
			TPAdmobManager.ShowTopBanner(false);
			TPAdmobManager.RequestInterstitial(false);
		}else{
			Time.timeScale = 1;
			Globals.shouldDisplayAd = true;
			TPAdmobManager.HideBanner();
		}
	}

	/// <summary>
	/// The only place that starts play after the scene loads.
	/// </summary>
	public void questScreenOkPressed(){
		questScreen.SetActive(false);
		hud.SetActive(true);
		Time.timeScale = 1;
		gameState = GameState.PLAYING;
	}

	public void resumePressed(){
		pausePressed();
	}
	
	/// <summary>
	/// The run continues later, in didCompleteRewardedVideoEvent.
	/// </summary>
	public void continuePressed(){
		VideoAdManager.ShowVideo();
	}
	#endregion

	#region triggers
	/// <summary>
	/// Each coin adds 1 to the coin totals and 10 to score, then destroys the collected object.
	/// </summary>
	public void coinCollected(GameObject other){
		coins++; coinsToAdd++;
		score += 10;
		labelCoins.text = "" + coins + "/"  + targetCoinStar3;
		labelScore.text = "" + score;

		Destroy(other.gameObject);

		
		SoundManager.PlayCoin();
	}

	/// <summary>
	/// A gem adds 5 coins but no score. The "+5" label floats from y -30 to 50 and fades out over
	/// 2.5 s of real time. Another gem restarts it from -30.
	/// </summary>
	public void gemCollected(GameObject other){
		coins += 5; coinsToAdd+=5;
		labelCoins.text = "" + coins + "/"  + targetCoinStar3;

		Destroy(other.gameObject);
		
		SoundManager.PlayGem();

		labelGemPlus5.gameObject.SetActive(true);

		labelGemPlus5.transform.localPosition = new Vector3(0, -30, 0);
		SimpleTween.SimpleTweener.AddTween<Vector3>
			(
				()=> {
					return labelGemPlus5.transform.localPosition;
				},
				(x)=> {
					labelGemPlus5.transform.localPosition = x;
				},
				new Vector3(0, 50, 0), 2.5f)
			.UseRealTime(true);
		
		SimpleTween.SimpleTweener.AddTween<float>
			(
				()=> {
					return labelGemPlus5.alpha;
				},
				(x)=> {
					labelGemPlus5.alpha = x;
				},
				0, 2.5f)
			.UseRealTime(true)
			.OnCompleted((
				()=>{
					OnLabelGemPLusCompleted();
				})
			);



	}

	/// <summary>
	/// Restores full alpha for the next use and hides the label.
	/// </summary>
	public void OnLabelGemPLusCompleted(){
		labelGemPlus5.alpha = 1;
		labelGemPlus5.gameObject.SetActive(false);
	}
	#endregion


}
