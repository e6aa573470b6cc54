using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

// The level scenes ("Conquer1" for the main map and the special levels, "ConquerSpecialEvent" for the special event):
// the camera rig with the HUD, the tower with its pool of blocks and its crown, the sound, effects and tutorial.
static class LevelScenes {

	static readonly string[] colourNames = { "yellow", "red", "blue", "purple", "green", "orange", "pink" };
	const int blocksPerColour = 250;
	// a block's face is on the tower's side, one unit out from its axis (a column's width is about a row's height)
	static readonly Vector3 face = new Vector3 (0f, 0f, -1f);
	static readonly string[] facePoints = { "walkPoint", "jumpPoint", "climbPointL", "climbPointR", "climbPointC", "jumpPointC", "winPoint" };
	static readonly Vector3 characterSize = new Vector3 (0.15f, 0.2f, 0.15f);

	internal static void Level () {
		SceneParts.Controller ();
		SceneParts.LivesDirector ();

		SceneParts.Sound ();

		VFXControll vfx = SceneParts.Add<VFXControll> ("VFXControll");
		vfx.particleOnDestroyBlockByColor = new Transform[colourNames.Length];
		for (int i = 0; i < colourNames.Length; i++) vfx.particleOnDestroyBlockByColor [i] = SceneParts.Prefab ("BlockParticles " + colourNames [i]).transform;
		// the effects whose parts the tower reaches: the stripes' and crosses' arrows, the plane that faces the tower,
		// the fireworks' box of rockets (its child 0)
		vfx.particleArrow = Arrows ("ArrowParticles");
		vfx.particleOilLamp = Arrows ("OilLampParticles");
		vfx.particleCross = Arrows ("CrossParticles");
		vfx.particleBigCross = Arrows ("BigCrossParticles");
		vfx.plane = SceneParts.Prefab ("Plane").AddComponent<lookAtTower> ().transform;
		vfx.particleFireWorkStart = SceneParts.Prefab ("FireworksStart").transform;
		SceneParts.Add<CajaFuegos> ("Rockets", vfx.particleFireWorkStart);

		SceneParts.Obj ("TutorialControll");
		GameTutorial tutorial = SceneParts.Add<GameTutorial> ("GameTutorial");

		GameHuds hud = Hud (tutorial);
		SceneParts.Set (vfx, "hUD", hud.transform);

		CameraControll rig = SceneParts.Add<CameraControll> ("CameraControll");
		rig.gameHuds = hud;
		rig.tigerControl = hud.tigerControl;
		rig.navControll = SceneParts.Add<Navigator> ("Navigator", rig.transform);
		// the marker at the border of the screen that points at a character out of sight, with its portrait
		Neddle marker = SceneParts.Prefab ("Neddle").AddComponent<Neddle> ();
		marker.portrait = SceneParts.Add<MeshRenderer> ("Portrait", marker.transform).transform;
		rig.navControll.neddlePrefab = marker.transform;
		Camera camera = SceneParts.Add<Camera> ("Main Camera", rig.transform, "MainCamera");
		camera.transform.localPosition = new Vector3 (0f, 6f, -14f);
		camera.gameObject.AddComponent<Animator> ();
		camera.gameObject.AddComponent<ShieldBehaviour> ();
		// the screenshot that the end window shares, grabbed after the camera renders
		rig.mainScreenShoot = camera.gameObject.AddComponent<ScreenShoot> ();

		Tower ();
	}


	static GameHuds Hud (GameTutorial tutorial) {
		GameHuds hud = SceneParts.Add<GameHuds> ("GameHuds");
		hud.gameObject.AddComponent<Canvas> ();
		hud.gameTutorial = tutorial;
		hud.tigerControl = SceneParts.Add<TigerControl> ("TigerControl", hud.transform);
		hud.tigerControl.tigerDialog = SceneParts.Add<Image> ("TigerDialog", hud.tigerControl.transform).gameObject.AddComponent<TigerDialogs> ();
		hud.tigerControl.tigerDialog.dialogs = new Sprite[14];
		for (int i = 0; i < hud.tigerControl.tigerDialog.dialogs.Length; i++) hud.tigerControl.tigerDialog.dialogs [i] = new Sprite ();
		hud.starFX = SceneParts.Pickup<PickupStarAnimation> ("StarFX", hud.transform).transform;
		hud.starFX.gameObject.SetActive (false);
		hud.skipButton = SceneParts.Button ("SkipButton", hud.transform, hud.skipEnding).gameObject;
		hud.skipButton.SetActive (false);
		// the shield booster's sign: off until the booster turns it on
		hud.shield = SceneParts.Add<Image> ("Shield", hud.transform);
		hud.shield.gameObject.SetActive (false);
		hud.tigerControl.spineTiger = hud.tigerControl.gameObject.AddComponent<SkeletonGraphic> ();
		hud.tigerControl.gameObject.AddComponent<Button> ().onClick.AddListener (hud.tigerControl.fireTyReaction);   // a tap on Ty: his reaction
		hud.tigerHudControl = SceneParts.Add<TigerHudControl> ("TigerHudControl", hud.transform);
		hud.infinitePowerUps = SceneParts.Add<UnlimitedPowerUpController> ("UnlimitedPowerUps", hud.transform);
		int presents = System.Enum.GetValues (typeof (GiftsManager.TypeOfPresent)).Length;
		hud.infinitePowerUps.PowerupArray = new CurveAnimation[presents];
		for (int i = 0; i < presents; i++) {
			hud.infinitePowerUps.PowerupArray [i] = SceneParts.Pickup<UnlimitedPowerUpAnimation> ("UnlimitedPowerUp" + i, hud.infinitePowerUps.transform);
			SceneParts.Set (hud.infinitePowerUps.PowerupArray [i], "typeIndex", i);
			SceneParts.Set (hud.infinitePowerUps.PowerupArray [i], "subtitleGO", SceneParts.Label ("Subtitle", hud.infinitePowerUps.PowerupArray [i].transform).gameObject);
			hud.infinitePowerUps.PowerupArray [i].gameObject.SetActive (false);
		}
		Transform[] frames = new Transform[5];
		for (int i = 0; i < frames.Length; i++) frames [i] = SceneParts.Obj ("Frame" + i, hud.infinitePowerUps.transform).transform;
		SceneParts.Set (hud.infinitePowerUps, "frameFXpos", frames);
		hud.infinitePowerUps.gameObject.SetActive (false);
		// the end window's character sits on a panel of its own, which the star count hides and shows
		SceneParts.Set (hud, "spriteSwitchStars", EndSprites ("StarsSpriteSwitch", SceneParts.Obj ("EndCharacter", hud.transform).transform));
		SceneParts.Set (hud, "spriteSwitch", EndSprites ("SpriteSwitch", hud.transform));
		hud.pauseWindow = SceneParts.Add<InGameWindow> ("PauseWindow", hud.transform).transform;
		hud.pauseWindow.gameObject.SetActive (false);
		hud.pauseButton = SceneParts.Button ("PauseButton", hud.transform, hud.onPause);
		SceneParts.Button ("ZoomButton", hud.transform, hud.onZoom);   // the camera zooms in, and out again
		hud.soundButton = SceneParts.Add<Toggle> ("SoundButton", hud.pauseWindow);
		hud.soundButton.isOn = true;
		hud.soundButton.onValueChanged.AddListener (on => hud.onSound ());
		// the pause window is also the end window: continue, home (to the map), repeat
		hud.unpauseButon = SceneParts.Button ("ContinueButton", hud.pauseWindow, hud.onContinue);
		hud.exitButon = SceneParts.Button ("HomeButton", hud.pauseWindow, hud.onHome);
		hud.repeatButon = SceneParts.Button ("RepeatButton", hud.pauseWindow, hud.onRepeat);
		hud.closeButon = SceneParts.Button ("CloseButton", hud.pauseWindow, hud.onContinue);
		hud.moreMovesWindow = SceneParts.Add<InGameWindow> ("MoreMovesWindow", hud.transform).transform;
		hud.moreMovesWindow.gameObject.SetActive (false);
		hud.addMovesButton = SceneParts.Button ("BuyMovesButton", hud.moreMovesWindow, hud.addExtraMoves).transform;
		// giving up ends the lost level, which spends a life (Kill: the lives director's kill and timer)
		SceneParts.Button ("NoThanksButton", hud.moreMovesWindow, hud.cancelExtraMoves).onClick.AddListener (hud.moreMovesWindow.gameObject.AddComponent<Kill> ().startKill);
		hud.morePUPWindow = SceneParts.Add<InGameWindow> ("MorePowerUpsWindow", hud.transform).transform;
		hud.mainContionManager = Goals ("Goals", hud.transform).transform;
		hud.initialContionManager = Goals ("InitialGoals", hud.transform).transform;
		hud.locks = new Transform[5];
		hud.freeText = new Text[5];
		hud.freeTimer = new Text[5];
		for (int i = 0; i < 5; i++) {
			hud.locks [i] = SceneParts.Obj ("Lock" + i, hud.transform).transform;
			hud.freeText [i] = SceneParts.Label ("FreeText" + i, hud.transform);
			hud.freeTimer [i] = SceneParts.Label ("FreeTimer" + i, hud.transform);
		}
		LevelWindows.Build (hud, tutorial);
		return hud;
	}

	// a condition piece: its model, a pin a colour, its particles, expel points and timer label
	static WinCondition Piece (WinCondition.conditionType type) {
		WinCondition piece = SceneParts.Prefab ("Piece " + type).AddComponent<WinCondition> ();
		piece.typeCondition = type;
		piece.model = SceneParts.Add<MeshRenderer> ("Model", piece.transform).transform;
		piece.model.gameObject.AddComponent<Animator> ();   // the automatic laser plays its beam on it
		piece.pins = Children ("Pin", piece.transform, colourNames.Length + 1);
		foreach (Transform pin in piece.pins) pin.gameObject.AddComponent<MeshRenderer> ();   // a pincushion's pins take its colours
		piece.particles = Children ("Particles", piece.transform, 2);
		piece.expelPoints = Children ("ExpelPoint", piece.transform, 3);
		piece.cakeOptions = Children ("Cake", piece.transform, colourNames.Length);
		piece.timerLabel = SceneParts.Add<TextMesh> ("Timer", piece.transform);
		piece.animationRoot = piece.gameObject.AddComponent<Animator> ();
		// a prisoner jumps out of its piece; ice spreads with a fan's gust
		if (type == WinCondition.conditionType.prisoner)
			foreach (Transform pin in piece.pins) pin.gameObject.AddComponent<Animator> ().gameObject.AddComponent<JumpAndPuff> ();
		if (type == WinCondition.conditionType.ice || type == WinCondition.conditionType.iceGenerator)
			piece.fan = SceneParts.Add<Fan> ("Fan", piece.transform).transform;
		return piece;
	}

	static Transform Arrows (string name) {
		ArrowParticleOrientation arrows = SceneParts.Prefab (name).AddComponent<ArrowParticleOrientation> ();
		arrows.arrow = SceneParts.Obj ("Arrow", arrows.transform).transform;
		return arrows.transform;
	}

	static Transform[] Children (string name, Transform parent, int count) {
		Transform[] children = new Transform[count];
		for (int i = 0; i < count; i++) children [i] = SceneParts.Obj (name + i, parent).transform;
		return children;
	}


	// the character of the end windows, whose prop shows the condition met
	static TyEndGameSpriteSwitch EndSprites (string name, Transform parent) {
		TyEndGameSpriteSwitch sprites = SceneParts.Add<TyEndGameSpriteSwitch> (name, parent);
		SceneParts.Set (sprites, "skeletonAnimation", sprites.gameObject.AddComponent<SkeletonAnimation> ());
		SceneParts.Set (sprites, "props", new Sprite[] { new Sprite (), new Sprite (), new Sprite (), new Sprite (), new Sprite () });
		return sprites;
	}

	// a goals panel: four Hints, as DataBase.mapWinConditions fills them; each starts with an id and an amount of its
	// own, as in the scene, so that it stays active until the level's goals are mapped onto it
	internal static HintsManager Goals (string name, Transform parent) {
		HintsManager goals = SceneParts.Add<HintsManager> (name, parent);
		goals.m_hintsArray = new Hint[4];
		for (int i = 0; i < goals.m_hintsArray.Length; i++) {
			Hint hint = SceneParts.Add<Hint> ("Goal" + i, goals.transform);
			hint.m_icon = hint.gameObject.AddComponent<Image> ();
			hint.gameObject.AddComponent<PrivoDor.TokyoDTween> ();
			hint.m_id = 8 + i;
			hint.m_amount = 1;
			goals.m_hintsArray [i] = hint;
		}
		return goals;
	}

	static void Tower () {
		TowerControll tower = SceneParts.Add<TowerControll> ("TowerControll");
		tower.materials = new Material[colourNames.Length];
		tower.emptyBlocks = new Transform[colourNames.Length];
		for (int i = 0; i < colourNames.Length; i++) {
			tower.materials [i] = new Material { name = colourNames [i] };
			tower.emptyBlocks [i] = SceneParts.Prefab ("EmptyBlock " + colourNames [i]).transform;
		}

		Transform crown = SceneParts.Add<CrownControll> ("Crown").transform;
		crown.GetComponent<CrownControll> ().winBox = SceneParts.Add<AudioSource> ("WinBox", crown).gameObject.AddComponent<WinBox> ().transform;
		// the crown's trigger: a ring round the top of the tower, which a character reaches on the top row's stand point
		BoxCollider top = crown.GetComponent<CrownControll> ().winBox.gameObject.AddComponent<BoxCollider> ();
		top.isTrigger = true;
		top.size = new Vector3 (2.5f, 0.42f, 2.5f);
		tower.crownInstance = crown;
		tower.comboLabel = SceneParts.Add<VanishingLabel> ("ComboLabel");
		tower.comboLabel.textContainer = SceneParts.Obj ("Container", tower.comboLabel.transform).transform;
		tower.comboLabel.textLabel = SceneParts.Add<TextMesh> ("Label", tower.comboLabel.textContainer).transform;
		tower.comboLabel.shadowLabel = SceneParts.Add<TextMesh> ("Shadow", tower.comboLabel.textContainer).transform;

		// 1 the horizontal arrow, 2 the vertical arrow, 3 the bomb, 4 the fireworks: a model the block shows instead of its own
		string[] powerUpNames = { "horizontal arrow", "vertical arrow", "bomb", "fireworks" };
		tower.blockPowerUps = new Transform[4];
		for (int i = 0; i < 4; i++) {
			blockPowerUp powerUp = SceneParts.Prefab ("PowerUp" + (i + 1)).AddComponent<blockPowerUp> ();
			powerUp.powerUpType = i + 1;
			powerUp.gameObject.AddComponent<MeshRenderer> ().sharedMaterial = new Material { name = powerUpNames [i] };
			tower.blockPowerUps [i] = powerUp.transform;
		}

		// the pieces that the template's conditions place on the blocks: each prefab field named after its piece
		foreach (System.Reflection.FieldInfo field in typeof (TowerControll).GetFields ()) {
			WinCondition.conditionType type;
			if (field.FieldType == typeof (Transform) && field.Name.EndsWith ("Prefab") && field.Name != "bubblePrefab" && field.Name != "flyingVoodiePrefab"
				&& System.Enum.TryParse (field.Name.Substring (0, field.Name.Length - "Prefab".Length), out type)) {
				field.SetValue (tower, Piece (type).transform);
			}
		}

		// the bubble, the flying voodie (hit by falling blocks) and the block eater's head and body pieces
		tower.bubblePrefab = SceneParts.Prefab ("Bubble").AddComponent<Bubble> ().transform;
		FliyingNPC flying = SceneParts.Prefab ("FlyingVoodie").AddComponent<FliyingNPC> ();
		flying.tag = "NPC";
		flying.gameObject.AddComponent<BoxCollider> ().size = characterSize;
		flying.npcModel = SceneParts.Add<Animator> ("Model", flying.transform).transform;   // it flies from block to block
		tower.flyingVoodiePrefab = flying.transform;
		tower.blockEaterPrefab = SceneParts.Prefab ("BlockEater").AddComponent<BlockEater> ().transform;
		tower.blockEaterPrefabBodyA = SceneParts.Prefab ("BlockEaterBodyA").AddComponent<BlockEater> ().transform;
		tower.blockEaterPrefabBodyB = SceneParts.Prefab ("BlockEaterBodyB").AddComponent<BlockEater> ().transform;
		tower.blockEaterPrefabBodyC = SceneParts.Prefab ("BlockEaterBodyC").AddComponent<BlockEater> ().transform;
		tower.blockEaterPrefabBodyD = SceneParts.Prefab ("BlockEaterBodyD").AddComponent<BlockEater> ().transform;

		// the walking characters by type: the model carries the collider tagged "NPC" that falling blocks and the
		// crown's WinBox meet, and walks at the template's npcBaseSpeed (DataBase.getTemplateData)
		tower.NpcCharsPrefabs = new Transform[2];
		for (int i = 0; i < tower.NpcCharsPrefabs.Length; i++) {
			NPC npc = SceneParts.Prefab ("Voodie").AddComponent<NPC> ();
			npc.typeNpc = (NPC.npcType) i;
			npc.npcModel = SceneParts.Obj ("Model", npc.transform, "NPC").transform;
			npc.npcModel.gameObject.AddComponent<BoxCollider> ().size = characterSize;
			npc.npcModel.gameObject.AddComponent<MeshRenderer> ().sharedMaterial = new Material { name = "voodie" };
			npc.npcModel.gameObject.AddComponent<SWS.splineMove> ().speed = 0.22f;
			tower.NpcCharsPrefabs [i] = npc.transform;
		}

		Transform decal = SceneParts.Prefab ("Decal").AddComponent<MeshRenderer> ().transform;
		OrnamentSize ornamentSize = SceneParts.Prefab ("Ornament").AddComponent<OrnamentSize> ();
		ornamentSize.sx = ornamentSize.sy = 1;
		Transform ornament = ornamentSize.transform;

		// the pool: blocks of every colour, which the tower takes for its cells
		for (int c = 0; c < colourNames.Length; c++) {
			for (int n = 0; n < blocksPerColour; n++) {
				Block block = SceneParts.Add<Block> ("Block " + colourNames [c], tower.transform, "Block");
				block.color = c;
				// the block's face on the tower (the collider and the points the characters walk, climb and jump on)
				BoxCollider box = block.gameObject.AddComponent<BoxCollider> ();
				box.center = face;
				box.size = new Vector3 (0.2f, 0.2f, 0.2f);
				foreach (string point in facePoints) {
					Transform at = SceneParts.Obj (point, block.transform).transform;
					at.localPosition = face;
					SceneParts.Set (block, point, at);
				}
				block.ornaments = new Transform[] { ornament };
				block.blockMesh = SceneParts.Obj ("Mesh", block.transform).transform;
				block.blockMesh.gameObject.AddComponent<MeshRenderer> ().sharedMaterial = tower.materials [c];
				block.decalPrefabOptions = new Transform[] { decal };
				block.comboDecals = new Transform[5];
				for (int d = 0; d < block.comboDecals.Length; d++) {
					block.comboDecals [d] = SceneParts.Obj ("ComboDecal" + d, block.transform).transform;
					block.comboDecals [d].gameObject.SetActive (false);
				}
			}
		}
	}
}
