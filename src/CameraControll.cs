/*
 * The camera rig of a level (the GameObject "CameraControll"): it stands on the tower's axis with the camera as its
 * child, so turning it around its Y axis turns the view around the tower (TowerOclusionCulling, Navigator and
 * TowerControll.calcActualCol read its eulerAngles.y). The player turns it by dragging, unless the tutorial froze
 * it; autoRotateTower turns it by itself (intro spin, plane power-up, ending), shakeCameraPosition shakes the camera
 * on explosions and onZoom toggles a closer view.
 * It is also the HUD's relay: GameHuds' buttons call it to pause, quit, repeat, switch the sound and select the
 * power-ups (the GameControll flags and counters that TowerControll reads on the next tap); it keeps the HUD's moves
 * and power-up counters up to date, maps the level's goals and lose condition onto the HUD, and saves the result of
 * the level (SqlQuery, for the map in play) when the end window opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class CameraControll : MonoBehaviour {

	public GameHuds gameHuds;
	public TigerControl tigerControl;
	public Navigator navControll;
	public ScreenShoot mainScreenShoot;
	public Transform slowIstance;

	//one free power-up shown on the HUD counters while an unlimited power-up is on in this level
	//(0 wand, 1 plane, 2 hammer, 3 tnt, 4 unicorn)
	[HideInInspector]
	public int[] extraInfinitePowCounter = new int[5];

	//NPCs don't path into rows at or under this one; -1 once the kill box is off
	public int killBoxRow;

	//camera
	private bool freezeCamera;
	private bool autoRotating;
	private Tweener rotationTween;
	private float dragSpeed = 0.25f;

	private float shakeTime = 0.35f;
	private Coroutine shakeCoroutine;
	private Vector3 shakeOrigin;

	private bool zoomed;
	private float zoomFactor = 0.8f;
	private float zoomTime = 0.3f;
	private Coroutine zoomCoroutine;

	//old power-ups
	private bool frozen;
	private bool slowed;

	private void OnEnable(){
		EasyTouch.On_Drag += On_Drag;
	}

	private void OnDisable(){
		EasyTouch.On_Drag -= On_Drag;
	}

	private void OnDestroy(){
		EasyTouch.On_Drag -= On_Drag;
	}

	private void Update(){
		if(GameControll.instance == null || GameControll.instance.dataBase == null){
			return;
		}

		//moves left
		Hashtable loose = GameControll.instance.dataBase.looseConditions;
		if(loose != null && loose.ContainsKey("moves")){
			gameHuds.timeText.text = "" + (int)loose["moves"];
		}

		//power-ups left (a locked power-up keeps the empty label the tutorial gave it)
		updatePowerUpLabel(gameHuds.blockPUButton, gameHuds.blockPUText, GameControll.instance.blockPUCounter, GameControll.instance.infiniteWandOnLevel, 0);
		updatePowerUpLabel(gameHuds.rowPUButton, gameHuds.rowPUText, GameControll.instance.rowPUCounter, GameControll.instance.infinitePlaneOnLevel, 1);
		updatePowerUpLabel(gameHuds.colPUButton, gameHuds.colPUText, GameControll.instance.colPUCounter, GameControll.instance.infiniteHammerOnLevel, 2);
		updatePowerUpLabel(gameHuds.areaPUButton, gameHuds.areaPUText, GameControll.instance.areaPUCounter, GameControll.instance.infiniteTNTOnLevel, 3);
		updatePowerUpLabel(gameHuds.colorPUButton, gameHuds.colorPUText, GameControll.instance.colorPUCounter, GameControll.instance.infiniteUnicornOnLevel, 4);
	}

	private void updatePowerUpLabel(Button button, Text label, int counter, bool infinite, int index){
		if(!infinite){
			//the unlimited one was spent
			extraInfinitePowCounter[index] = 0;
		}
		if(button != null && label != null && button.interactable){
			label.text = "" + (counter + extraInfinitePowCounter[index]);
		}
	}

	//**************************************
	// Camera
	//**************************************

	//turns the rig by degrees around the tower in time seconds: mode 1 is the intro spin, which slows down into
	//place; the others (2 and 3 the ending power-ups, 4 the plane power-up) turn at a steady pace, as what they
	//follow goes around the tower at a steady pace. The player can't drag the view meanwhile.
	public void autoRotateTower(float degrees, float time, int mode){
		if(rotationTween != null){
			rotationTween.Kill();
		}

		Vector3 angles = transform.eulerAngles;
		autoRotating = true;
		rotationTween = transform.DORotate(new Vector3(angles.x, angles.y + degrees, angles.z), time, RotateMode.FastBeyond360)
			.SetEase(mode == 1 ? Ease.OutCubic : Ease.Linear)
			.OnComplete(endAutoRotation);
	}

	private void endAutoRotation(){
		autoRotating = false;
		rotationTween = null;
	}

	//strength is a share of the camera's distance to the tower's axis (0.01 a bomb, 0.03 a TNT)
	public void shakeCameraPosition(float strength){
		Transform cam = cameraTransform();
		if(shakeCoroutine != null){
			StopCoroutine(shakeCoroutine);
			cam.localPosition = shakeOrigin;
		}
		shakeOrigin = cam.localPosition;
		float distance = cam == transform ? 1f : Mathf.Max(cam.localPosition.magnitude, 1f);
		shakeCoroutine = StartCoroutine(shakeCameraCoroutine(cam, strength * distance));
	}

	private IEnumerator shakeCameraCoroutine(Transform cam, float amount){
		float t = 0;
		while(t < shakeTime){
			float fade = 1f - t / shakeTime;
			Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			cam.localPosition = shakeOrigin + offset * amount * fade;
			yield return null;
			t += Time.deltaTime;
		}
		cam.localPosition = shakeOrigin;
		shakeCoroutine = null;
	}

	public void doFreezeCamera(){
		freezeCamera = true;
	}

	public void doReleaseCamera(){
		freezeCamera = false;
	}

	private void On_Drag(Gesture gesture){
		if(freezeCamera || autoRotating || gameHuds.paused){
			return;
		}
		if(GameControll.instance == null || !GameControll.instance.gameStarted){
			return;
		}
		transform.Rotate(new Vector3(0, -gesture.deltaPosition.x * dragSpeed, 0), Space.World);
		//the tutorial's "turn the tower" steps move on
		gameHuds.gameTutorial.disableTutorialDragDefend();
		gameHuds.gameTutorial.tutorialCleanDragTower();
	}

	public void onZoom(){
		Camera cam = rigCamera();
		if(cam == null){
			return;
		}

		zoomed = !zoomed;
		if(zoomCoroutine != null){
			StopCoroutine(zoomCoroutine);
		}
		zoomCoroutine = StartCoroutine(zoomCoroutineRun(cam, zoomed ? zoomFactor : 1f / zoomFactor));
	}

	private IEnumerator zoomCoroutineRun(Camera cam, float factor){
		float fromFov = cam.fieldOfView;
		float fromSize = cam.orthographicSize;
		float t = 0;
		while(t < zoomTime){
			t += Time.deltaTime;
			float k = Mathf.Lerp(1f, factor, Mathf.Clamp01(t / zoomTime));
			if(cam.orthographic){
				cam.orthographicSize = fromSize * k;
			}else{
				cam.fieldOfView = fromFov * k;
			}
			yield return null;
		}
		zoomCoroutine = null;
	}

	private Camera rigCamera(){
		Camera cam = GetComponentInChildren<Camera>();
		if(cam == null){
			cam = Camera.main;
		}
		return cam;
	}

	private Transform cameraTransform(){
		Camera cam = GetComponentInChildren<Camera>();
		if(cam != null){
			return cam.transform;
		}
		return transform;
	}

	public void disableKillBox(){
		killBoxRow = -1;
		foreach(KillBox kb in FindObjectsOfType<KillBox>()){
			kb.gameObject.SetActive(false);
		}
		foreach(KillBoxControlls kb in FindObjectsOfType<KillBoxControlls>()){
			kb.gameObject.SetActive(false);
		}
	}

	//where the particle of an updated goal flies to: the HUD goal that has just been updated, else the goals zone
	public Transform getHintTarget(){
		HintsManager hintsManager = gameHuds.mainContionManager.GetComponent<HintsManager>();
		if(hintsManager != null && hintsManager.m_hintsArray != null){
			for(int i = 0; i < hintsManager.m_hintsArray.Length; i++){
				Hint hint = hintsManager.m_hintsArray[i];
				if(hint != null && hint.readyForParticle && hint.gameObject.activeInHierarchy){
					return hint.transform;
				}
			}
		}
		return gameHuds.winConditionsZone;
	}

	//**************************************
	// HUD
	//**************************************

	public void onPause(){
		StartCoroutine(onPauseCoroutine());
	}

	//the pause / end window holds the goals (GameHuds moves initialContionManager into it): they are brought up to
	//date once the window is open
	private IEnumerator onPauseCoroutine(){
		yield return null;
		mapWinConditions();
		mapLooseConditions();
	}

	//back to the level's map; after a win its marker walks on to the next level (MoveOnPath) and its pop-up queue
	//opens what the level reached brings (ManagerWindow_v2)
	public void onQuit(){
		GameControll game = GameControll.instance;
		if(game.level < 10000 && game.dataBase.winConditionsAchived()){
			PlayerPrefs.SetInt(game.specialEvent ? "backflvlse" : game.dlcMap ? "backflvlDLC" : "backflvl", 1);
		}
		clearPowerUps();
		GameControll.instance.recoverNotSpendedPowerUps();
		GameControll.instance.loadMap();
		GameControll.instance.activeAsyncLoadedScene();
	}

	public void onRepeat(){
		if(PlayerPrefs.GetInt("Unlimited") == 1 || PlayerPrefs.GetInt("Lifes") > 0){
			clearPowerUps();
			GameControll.instance.loadLevelAsync(GameControll.instance.level, GameControll.instance.typeGameplay.ToString());
		}else{
			//no lives left: back to the map, where they can be got
			onQuit();
		}
	}

	public void onSound(bool isOn){
		GameControll.instance.gameSound = isOn;
		if(isOn){
			GameControll.instance.enableSound();
		}else{
			GameControll.instance.disableSound();
		}
		gameHuds.xSound.gameObject.SetActive(!isOn);
	}

	//goals of the level on the HUD and, when it is in view, in the pause window
	public void mapWinConditions(){
		GameControll.instance.dataBase.mapWinConditions(gameHuds.mainContionManager.GetComponent<HintsManager>());
		if(gameHuds.initialContionManager.gameObject.activeInHierarchy){
			GameControll.instance.dataBase.mapWinConditions(gameHuds.initialContionManager.GetComponent<HintsManager>());
		}
	}

	//moves left on the HUD, and the picture of the way this level is lost: the condition that was reached, else
	//the level's danger (ticking bombs, the 8 ball, voodoo balloons, the invaders) or running out of moves
	public void mapLooseConditions(){
		Hashtable loose = GameControll.instance.dataBase.looseConditions;
		if(loose.ContainsKey("moves")){
			gameHuds.timeText.text = "" + (int)loose["moves"];
		}

		string condition = reachedLooseCondition();
		if(condition == null){
			condition = levelLooseCondition();
		}

		switch(condition){
			case "bbombs":
				gameHuds.showBbomb();
				break;
			case "pool8s":
				gameHuds.showPool8();
				break;
			case "voodieBallons":
				gameHuds.showVoodieBallon();
				break;
			case "voodie":
				gameHuds.showVoodies();
				break;
			default:
				gameHuds.showBrokenHart();
				break;
		}
	}

	private string reachedLooseCondition(){
		Hashtable loose = GameControll.instance.dataBase.looseConditions;
		if(isZero(loose, "moves")){
			return "moves";
		}
		if(isZero(loose, "bbombs")){
			return "bbombs";
		}
		if(isZero(loose, "pool8s")){
			return "pool8s";
		}
		if(isZero(loose, "voodieBallons")){
			return "voodieBallons";
		}
		if(GameControll.instance.numChars > 0 && GameControll.instance.winChars >= GameControll.instance.towerHealt){
			return "voodie";
		}
		return null;
	}

	private string levelLooseCondition(){
		if(levelHas("bbombs")){
			return "bbombs";
		}
		if(levelHas("pool8s")){
			return "pool8s";
		}
		if(levelHas("voodieBallons")){
			return "voodieBallons";
		}
		if(GameControll.instance.numChars > 0){
			return "voodie";
		}
		return "moves";
	}

	private bool isZero(Hashtable conditions, string key){
		return conditions.ContainsKey(key) && (int)conditions[key] == 0;
	}

	private bool levelHas(string key){
		DataBase dataBase = GameControll.instance.dataBase;
		if(!dataBase.findTowerTemplate){
			return false;
		}
		return (int)dataBase.getInitialConditionForLevelDefend(key) > 0 || (int)dataBase.getFrecuencyConditionForLevelDefend(key) > 0;
	}

	//the end of the level, as the end window opens: a win keeps the level's stars and score for the map in play
	//(best of all plays) and moves the level reached on (posted for the friends' leaderboard); a loss saves nothing
	//new
	public void saveData(){
		GameControll game = GameControll.instance;
		bool win = game.dataBase.winConditionsAchived();

		if(win){
			if(game.level < 10000){
				if(game.specialEvent){
					SqlQuery.saveLevelSE(game.level, game.stars, game.actualPoints);
				}else if(game.dlcMap){
					SqlQuery.saveLevelDLC(game.level, game.stars, game.actualPoints);
				}else{
					SqlQuery.saveLevel(game.level, game.stars, game.actualPoints);
				}
			}
			game.GA_reportStats("WIN");

			if(game.specialEvent){
				game.totalStars = SqlQuery.getAllStarsSE();
				game.maxLevel = SqlQuery.getMaxLevelSE() + 1;
			}else if(game.dlcMap){
				game.totalStars = SqlQuery.getAllStarsDLC();
				game.maxLevel = SqlQuery.getMaxLevelDLC() + 1;
			}else{
				game.totalStars = SqlQuery.getAllStars();
				game.maxLevel = SqlQuery.getMaxLevel() + 1;
				PlayFabManager.UpdateLevelReached(game.maxLevel);
			}
		}else{
			game.GA_reportStats("LOSE");
		}

		game.GA_levelFinished();
		//the weekly contest's points of this run (the pieces of the week's challenge cleared, and the stars won)
		if(game.actualRunChallengeCounter > 0){
			ContestController.UpdateContestScore(game.actualRunChallengeCounter);
		}
	}

	//**************************************
	// Power-ups
	//**************************************

	//a power-up chosen and not fired yet is dropped; one that is already firing (the tower is busy) finishes
	public void resetPU(){
		if(GameControll.instance.towerControll == null || GameControll.instance.towerControll.getTouchCoolDown()){
			clearPowerUps();
		}
	}

	private void clearPowerUps(){
		GameControll.instance.executeBlockPU = false;
		GameControll.instance.executeRowPU = false;
		GameControll.instance.executeColPU = false;
		GameControll.instance.executeAreaPU = false;
		GameControll.instance.executeColorPU = false;
	}

	//the next block tapped is used by the power-up (TowerControll.executePowerUP), which spends it
	public void onBlockPU(){
		GameControll.instance.executeBlockPU = true;
	}

	public void onRowPU(){
		GameControll.instance.executeRowPU = true;
	}

	public void onColPU(){
		GameControll.instance.executeColPU = true;
	}

	public void onAreaPU(){
		GameControll.instance.executeAreaPU = true;
	}

	public void onColorPU(){
		GameControll.instance.executeColorPU = true;
	}

	//the first power-ups: each use is counted here; one chosen and not fired is given back when the level is left
	//(GameControll.recoverNotSpendedPowerUps)

	//the invaders stop walking for freezeCoolDown seconds
	public void onFreeze(){
		if(GameControll.instance.freezeCount > 0 && !frozen && !GameControll.instance.stop){
			GameControll.instance.freezeCount--;
			gameHuds.freezeText.text = "" + GameControll.instance.freezeCount;
			StartCoroutine(freezeCoroutine());
		}
	}

	private IEnumerator freezeCoroutine(){
		frozen = true;
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.freezeSound, GameControll.instance.soundControll.transform.position);
		foreach(SWS.splineMove walker in FindObjectsOfType<SWS.splineMove>()){
			walker.Pause();
		}

		yield return new WaitForSeconds(GameControll.instance.freezeCoolDown);

		foreach(SWS.splineMove walker in FindObjectsOfType<SWS.splineMove>()){
			walker.Resume();
		}
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.unFreezeSound, GameControll.instance.soundControll.transform.position);
		frozen = false;
	}

	//the invaders are sent back down the tower
	public void onReverse(){
		if(GameControll.instance.inverseCount > 0 && !GameControll.instance.stop){
			GameControll.instance.inverseCount--;
			gameHuds.reverseText.text = "" + GameControll.instance.inverseCount;
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.reverseSound, GameControll.instance.soundControll.transform.position);
			GameControll.instance.towerControll.getDownNpcsBy(5);
		}
	}

	//the next block tapped is taken off the tower
	public void onSkip(){
		if(GameControll.instance.oneTileCount > 0 && GameControll.instance.gameStarted && !GameControll.instance.powerUps() && !GameControll.instance.allowOnePush){
			GameControll.instance.oneTileCount--;
			GameControll.instance.executeOneTile = true;
			gameHuds.pushText.text = "" + GameControll.instance.oneTileCount;
		}
	}

	//the next group fired also pushes the open blocks
	public void onPush(){
		if(GameControll.instance.oneTileCount > 0 && !GameControll.instance.allowOnePush && !GameControll.instance.executeOneTile){
			GameControll.instance.oneTileCount--;
			GameControll.instance.allowOnePush = true;
			gameHuds.pushText.text = "" + GameControll.instance.oneTileCount;
		}
	}

	//everything runs at half speed for slowmoCoolDown seconds
	public void onSlow(){
		if(GameControll.instance.slowmoCounter > 0 && !slowed && !GameControll.instance.stop){
			GameControll.instance.slowmoCounter--;
			gameHuds.slowText.text = "" + GameControll.instance.slowmoCounter;
			StartCoroutine(slowCoroutine());
		}
	}

	private IEnumerator slowCoroutine(){
		slowed = true;
		float normalTime = Time.timeScale;
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.slowDownSound, GameControll.instance.soundControll.transform.position);
		Time.timeScale = normalTime * 0.5f;

		//WaitForSeconds counts scaled time: this lasts slowmoCoolDown real seconds
		yield return new WaitForSeconds(GameControll.instance.slowmoCoolDown * Time.timeScale);

		//unless something else has set the time scale meanwhile (the ending)
		if(Mathf.Approximately(Time.timeScale, normalTime * 0.5f)){
			Time.timeScale = normalTime;
		}
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.speedUpSound, GameControll.instance.soundControll.transform.position);
		slowed = false;
	}

	//the next block tapped gives its colour to every block of its colour (TowerControll.swapMaterial)
	public void onSwap(){
		if(GameControll.instance.allTilesCount > 0 && GameControll.instance.gameStarted && !GameControll.instance.powerUps()){
			GameControll.instance.allTilesCount--;
			GameControll.instance.executeAllTiles = true;
			gameHuds.swapText.text = "" + GameControll.instance.allTilesCount;
		}
	}

	//the next swipe can chain up to maxChainCounter blocks of other colours
	public void onChain(){
		if(GameControll.instance.chainSelectionCounter > 0 && GameControll.instance.actualChainCounter == 0){
			GameControll.instance.chainSelectionCounter--;
			GameControll.instance.actualChainCounter = GameControll.instance.maxChainCounter;
			gameHuds.chainText.text = "" + GameControll.instance.chainSelectionCounter;
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.chainSound, GameControll.instance.soundControll.transform.position);
		}
	}
}
