using System;
using UnityEngine;

/// <summary>
/// The scenes, built in code as Unity's editor would have saved them: 0 start menu, 1 level menu and
/// shop, 2..49 the levels (one layout), 50 credits. Art is blank placeholders: textures with a name.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Levels take scenes 2 to 49. Credits stay fixed at 50, so with 48 levels they come right
	/// after the last level. The four groups of 12 in levelMenu also add up to this.
	/// </summary>
	public const int levels = 48;

	public static void register() {
		Engine.registerScene(0, startMenu);
		Engine.registerScene(1, levelMenu);
		for (int scene = 2; scene < 2 + levels; scene++) {
			Engine.registerScene(scene, battle);
		}
		Engine.registerScene(50, credits);
	}

	static Texture texture(string name) {
		// A blank texture known only by its name, which is what Host's click and screen match on.
		return new Texture2D { name = name };
	}

	static GUIStyle style(int fontSize) {
		GUIStyle s = new GUIStyle();
		s.fontSize = fontSize;
		return s;
	}

	static AnimationClip clip(int frames) {
		// Frames count at 60 a second: clip(120) lasts 2 s, and clip(150) lasts 2.5 s.
		return new AnimationClip { length = frames / 60f };
	}

	static GameObject place(string name, Vector3 position, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		// The position is set after parenting, so it is a world position whether or not there is a
		// parent.
		go.transform.position = position;
		return go;
	}

	static GameObject prefab(GameObject go) {
		// The object leaves the scene and is only a template: it is never woken, updated or found.
		Engine.template(go);
		return go;
	}

	/// <summary>The camera, the loading screen with the licence, and the dialog: every scene has them.</summary>
	static NewDialog common() {
		GameObject cameraObject = place("Main Camera", new Vector3(0, 0, -16));
		// Camera.main finds the camera by this tag. The scene builders below use Camera.main, so
		// common() must run first.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();

		GameObject loadingObject = new GameObject("Loading");
		Loading loading = loadingObject.AddComponent<Loading>();
		loadingObject.AddComponent<License>();
		loading.style = style(20);
		loading.pos = new Vector2(0, 0.4f);
		loading.descriptionStyle = style(8);
		loading.titleStyle = style(12);
		loading.descrSize = new Vector2(0.8f, 0.5f);
		loading.descrPos = 0.2f;
		loading.posForLevels = 0.05f;
		// There are two entries per level: the title at 2n and the text at 2n+1. Level 13 (n = 12)
		// reads "Sector 2, mission 1".
		loading.descriptions = new string[levels * 2];
		for (int level = 0; level < levels; level++) {
			loading.descriptions[level * 2] = "Level " + (level + 1);
			loading.descriptions[level * 2 + 1] = "Sector " + (level / 12 + 1) + ", mission " + (level % 12 + 1)
				+ ": take every planet of the enemy before it takes yours, and keep your fleets alive.";
		}

		NewDialog dialog = new GameObject("Dialog").AddComponent<NewDialog>();
		dialog.pos = new Vector2(0.5f, 0.2f);
		dialog.dims = new Vector2(0.6f, 0.6f);
		dialog.buttonHeight = 0.2f;
		dialog.textMargin = 0.02f;
		dialog.dialogStyle = style(12);
		dialog.textStyle = style(8);
		dialog.buttonStyle = style(10);
		dialog.lineTexture = texture("line");
		return dialog;
	}

	static void startMenu() {
		common();
		// This needs the camera made by common() just above.
		Camera.main.gameObject.AddComponent<CameraFollowCursor>().cameraBounds = new Rect(-5, -5, 10, 10);
		StartScreenButtons buttons = new GameObject("StartScreen").AddComponent<StartScreenButtons>();
		buttons.position = 0.3f;
		buttons.height = 0.12f;
		buttons.margis = 0.03f;
		buttons.buttonsStyle = style(10);

		GameObject planet = place("Planet", new Vector3(6, -3, 10));
		planet.tag = "LookAt";
		planet.AddComponent<PlanetRotating>().rotationSpeed = new Vector3(0, 10, 0);
		GameObject moon = place("Moon", new Vector3(-8, 4, 15));
		moon.tag = "LookAt";
		moon.AddComponent<TurnFaceToCamera>();

		GameObject wanderer = place("Wanderer", new Vector3(-4, -2, 5));
		wanderer.AddComponent<Rigidbody>();
		GoThere goThere = wanderer.AddComponent<GoThere>();
		goThere.maxDistFromCenter = 10;
		goThere.distToChangeDestination = 4;
		GameObject watcher = place("Watcher", new Vector3(3, 3, 5));
		watcher.AddComponent<Rigidbody>();
		watcher.AddComponent<PidLookAt>().target = planet.transform;
		GameObject looker = place("Looker", new Vector3(-3, 3, 5));
		looker.AddComponent<Rigidbody>();
		PidLookAtDiferentObjects lookAround = looker.AddComponent<PidLookAtDiferentObjects>();
		lookAround.velPID = new Vector3(0.5f, 0, 0.05f);
		lookAround.headPID = new Vector3(0.5f, 0, 0.05f);
		place("Drifter", new Vector3(2, -4, 5)).AddComponent<JustMoveTheLitle>().randomSphereSize = 1;
		LookAtTest follower = place("Follower", new Vector3(0, -6, 8)).AddComponent<LookAtTest>();
		follower.target = planet;
		follower.wordUpVect = Vector3.up;
		place("Turret", Vector3.zero, place("Carrier", new Vector3(8, 4, 8))).AddComponent<LookAtCursor>();
	}

	static readonly string[] ships = { "ninja", "warrior", "cobra", "eagle", "tiger" };
	static readonly string[] upgrades = { "shoot distance", "bullets", "shoot power", "big cannon", "disease atack", "protection", "population", "growth" };

	static void levelMenu() {
		Shop2Context shop = new GameObject("Shop").AddComponent<Shop2Context>();
		common();

		GameObject groups = new GameObject("LevelGroups");
		// Four groups of 12 make the 48 levels.
		groups.AddComponent<LevGrpContext>().levelsInGroups = new[] { 12, 12, 12, 12 };
		LevGrSelect select = groups.AddComponent<LevGrSelect>();
		select.pos = new Vector2(0, 0.3f);
		select.dims = new Vector2(1, 0.45f);
		select.boxDim = 0.25f;
		select.boxmargin = 0.02f;
		select.lockDim = 0.1f;
		select.textPos = 0.3f;
		select.fontFactor = 0.003f;
		select.levGtTextStyle = style(10);
		select.backTexture = texture("groups background");
		select.boxes = new[] { texture("group 1"), texture("group 2"), texture("group 3"), texture("group 4") };
		select.lockTexture = texture("padlock");
		LevelGrFooterBar groupsFooter = groups.AddComponent<LevelGrFooterBar>();
		groupsFooter.height = 0.12f;
		groupsFooter.buttonWidth = 0.3f;
		groupsFooter.fontFactor = 0.003f;
		groupsFooter.footerTexture = texture("footer");
		groupsFooter.footerDividerTexture = texture("divider");

		GameLogo logo = new GameObject("Logo").AddComponent<GameLogo>();
		logo.logoTexture = texture("logo");
		logo.pos = new Vector2(0.5f, 0.15f);
		logo.dims = 0.2f;

		GameObject list = new GameObject("LevelSelect");
		list.AddComponent<LevSelContext>();
		LevSelContent content = list.AddComponent<LevSelContent>();
		content.levelsInRow = 6;
		content.buttonSize = 0.12f;
		content.buttonMarginSize = 0.03f;
		content.yStartPos = 0.25f;
		content.levelsYpos = 0.08f;
		content.lockSize = 0.06f;
		content.levSelButtonStyle = style(10);
		content.levelsTextStyle = style(10);
		content.backTexture = texture("levels background");
		content.lockTexture = texture("padlock");
		LevSelectFooter listFooter = list.AddComponent<LevSelectFooter>();
		listFooter.height = 0.12f;
		listFooter.buttonWidth = 0.25f;
		listFooter.fontFactor = 0.003f;
		listFooter.backgroundTexture = texture("footer");
		listFooter.footerDivTexture = texture("divider");

		GameObject gui = new GameObject("ShopGui");
		ButtonsGui buttons = gui.AddComponent<ButtonsGui>();
		buttons.boxYpos = 0.85f;
		buttons.fontSizeFactor = 0.003f;
		buttons.buttonStyle = style(10);
		buttons.separateLine = texture("line");
		ExitBtn exit = gui.AddComponent<ExitBtn>();
		exit.dims = new Vector2(0.2f, 0.12f);
		exit.fontFactor = 0.003f;
		exit.line = texture("line");
		exit.headerText = texture("shop header");
		CashGui cash = new GameObject("Cash").AddComponent<CashGui>();
		cash.dims = new Vector2(0.4f, 0.12f);
		cash.cashPos = new Vector2(0.02f, 0);
		cash.fontFactor = 0.003f;
		cash.backText = texture("cash background");
		ItemProps props = new GameObject("ItemProps").AddComponent<ItemProps>();
		props.beltPos = new Vector2(0, 0.55f);
		props.beltDims = new Vector2(0.5f, 0.25f);
		props.descrLeftMargins = 0.08f;
		props.powerNameYpos = -0.1f;
		props.priceYpos = 0.05f;
		props.fontFactor = 0.002f;
		props.beltTexture = texture("item belt");
		props.iconBackgroundTexture = texture("icon background");
		props.currentPowerLevels = new[] { texture("level 0"), texture("level 1"), texture("level 2"), texture("level 3"), texture("level 4") };
		DescriptionWindow description = new GameObject("Description").AddComponent<DescriptionWindow>();
		description.windowPos = new Vector2(0.55f, 0.15f);
		description.windowDims = new Vector2(0.4f, 0.55f);
		description.textPos = new Vector2(0, 0.1f);
		description.textSize = new Vector2(0.4f, 0.4f);
		description.fontFactor = 0.003f;
		description.windowBackground = texture("description background");

		for (int i = 0; i < 2; i++) {
			// The ship stand is made at i = 0 and sits at x = -3. The item stand is made at i = 1
			// and sits at x = 3.
			GameObject standObject = place(i == 0 ? "ShipStand" : "ItemStand", new Vector3(i * 6 - 3, 0, 10));
			DemoStand stand = standObject.AddComponent<DemoStand>();
			stand.isShipStand = i == 0;
			standObject.AddComponent<Animation>().clip = clip(120);
			// The anchor starts at its stand's position, as a child of it.
			GameObject anchor = place("anchor", standObject.transform.position, standObject);
			anchor.tag = "anchor";
			anchor.AddComponent<Rigidbody>();
			PidKeepPos keep = anchor.AddComponent<PidKeepPos>();
			keep.minFreq = 1;
			keep.maxFreq = 3;
			keep.maxDist = 0.2f;
			anchor.AddComponent<PidPositionedStandObjects>();
		}
		shop.shopItemsContext = new GameObject("ShopItems");
		// This makes 13 bundles: indexes 0 to 4 are ships and 5 to 12 are upgrades.
		for (int i = 0; i < ships.Length + upgrades.Length; i++) {
			GameObject bundleObject = place("bundle " + i, Vector3.zero, shop.shopItemsContext);
			ShopItemBundle bundle = bundleObject.AddComponent<ShopItemBundle>();
			bundle.isShip = i < ships.Length;
			bundle.itemName = bundle.isShip ? ships[i] : upgrades[i - ships.Length];
			bundle.item = place(bundle.itemName + " model", Vector3.zero, bundleObject);
			// "\\n" puts a backslash and an n in the text, not a line break.
			bundle.description = "The " + bundle.itemName + ".\\nBetter " + bundle.itemName + ", stronger fleets.";
			bundle.UpgradeName = bundle.itemName;
			bundle.upgradeDesr = "level";
			bundle.itemIcon = texture(bundle.itemName + " icon");
			// Ships cost 50 × (i + 1) per step, and the last price is 100 × i. Eagle (i = 3) costs
			// 200, 400, 600, 800 and 300, and ninja's last price is 0. Upgrades cost 20, 40, 60,
			// 80 and 100.
			float step = bundle.isShip ? 50 * (i + 1) : 20;
			bundle.prices = new[] { step, step * 2, step * 3, step * 4, bundle.isShip ? 100 * i : step * 5 };
			if (bundle.itemName == "bullets") {
				// Bullets show their icon but have no levels and no level word.
				bundle.upgradable = false;
				bundle.forceToShowIcon = true;
				bundle.upgradeDesr = "";
			}
		}
		shop.ringRotation = place("Ring", new Vector3(0, -2, 10)).AddComponent<PlanetRotating>();
	}

	static void battle() {
		// Application.loadedLevel is set before the builder runs, so scene 2 is level 0.
		int level = Application.loadedLevel - 2;
		common();
		GameObject context = new GameObject("Context");
		BattleContext battle = context.AddComponent<BattleContext>();
		ShipLaunchController launcher = context.AddComponent<ShipLaunchController>();
		AiLogic ai = context.AddComponent<AiLogic>();
		ai.minSpeed = 3;
		ai.maxAtacks = 3;
		ai.averageShipShootHitUnits = 2;
		PowerUpsForces powers = context.AddComponent<PowerUpsForces>();
		// This is 0 for levels 0 to 11 and 3 for levels 36 to 47, one step per sector of 12.
		powers.opponentPower = level / 12;
		powers.winDescrption = "The sector is yours.";
		powers.looseDescription = "The enemy took the sector.";
		context.AddComponent<ShootingController>();
		FightGui fight = context.AddComponent<FightGui>();
		fight.buttonDims = new Vector2(0.08f, 0.1f);
		fight.buttonStyle = style(8);
		fight.voiceIcon = texture("mute");
		fight.pauseIcon = texture("pause");
		fight.exitIcon = texture("exit");
		fight.restartIcon = texture("restart");
		fight.fasterIco = texture("faster");
		fight.slowerIco = texture("slower");
		context.AddComponent<BringDialogAtLevelStart>().cashForWin = 100;
		OrderController orders = context.AddComponent<OrderController>();
		context.AddComponent<ShowFps>();
		// Only the first four levels carry a tutorial.
		if (level == 0) {
			FirstLevelTutorial first = context.AddComponent<FirstLevelTutorial>();
			first.howToAtack = texture("how to attack");
			first.shipUnitsCalculation = texture("ship units");
			first.atackedPlanetUnitsCalculation = texture("attacked planet units");
		} else if (level == 1) {
			context.AddComponent<MultipleAtack>().tutorialScreen = texture("multiple attack");
		} else if (level == 2) {
			context.AddComponent<BigCannonTutorial>().howToAtack = texture("big cannon");
		} else if (level == 3) {
			context.AddComponent<AtLevelStartTutorial>().tutorialScreen = texture("at level start");
		}

		GameObject messages = place("Messages", new Vector3(0, 9, 0));
		messages.AddComponent<Messages>();
		messages.AddComponent<TextMesh>();
		messages.AddComponent<MeshRenderer>();
		messages.AddComponent<Animation>().clip = clip(150);
		Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
		tutorial.pos = new Vector2(0, 0.05f);
		tutorial.dims = new Vector2(0.5f, 0.5f);
		tutorial.moveDown = 0.2f;
		tutorial.style = style(10);
		new GameObject("Sounds").AddComponent<BattleSounds>();

		// There is one colour and one material per Fraction value from 0 to 4. Each material is
		// named after that enum value.
		launcher.fractionsColor = new[] { Color.gray, Color.blue, Color.green, new Color(0, 1, 1), Color.magenta };
		launcher.fractionsMaterial = new Material[5];
		for (int i = 0; i < 5; i++) {
			launcher.fractionsMaterial[i] = new Material { name = ((Fraction)i).ToString(), color = launcher.fractionsColor[i] };
		}
		// Every Ring shares this one ring template as its sample.
		GameObject ring = prefab(new GameObject("ring"));
		ring.AddComponent<MeshRenderer>();
		// texted runs before prefab, so the template takes the collider, label and ring out of the
		// scene along with the ship.
		GameObject ship = prefab(texted(new GameObject("ship"), ring));
		ship.AddComponent<folowObject>();
		ship.AddComponent<Rigidbody>();
		GameObject bigShip = prefab(texted(new GameObject("big ship"), ring));
		bigShip.AddComponent<BigShip>();
		bigShip.AddComponent<Rigidbody>();
		// Both ship slots hold the same template.
		battle.shipPrefabs = new[] { ship, ship };
		battle.bigShipPrefab = bigShip;
		GameObject bullet = prefab(new GameObject("bullet"));
		bullet.AddComponent<Bullet>().speed = new Vector3(0, 0, 20);
		bullet.GetComponent<Bullet>().timeToLive = 0.5f;
		battle.shoot = bullet;
		battle.explosion = explosion("explosion");
		battle.kamikazzeExplosion = explosion("kamikaze explosion");
		GameObject bigShot = prefab(new GameObject("big cannon shot"));
		bigShot.AddComponent<BigCannonShoot>();
		bigShot.AddComponent<Animation>().clip = clip(60);
		launcher.bigShootPrefab = bigShot;
		GameObject disRing = prefab(new GameObject("disease ring"));
		disRing.AddComponent<DisRing>();
		launcher.disRingPrefab = disRing;
		GameObject leechLine = prefab(new GameObject("leech line"));
		leechLine.AddComponent<LineRenderer>();
		GameObject arrow = prefab(new GameObject("order arrow"));
		arrow.AddComponent<LineRenderer>();
		orders.arrowSample = arrow;
		orders.aimSample = prefab(new GameObject("aim"));

		planet<Planet>("OwnPlanet", -10, 0, Fraction.OWN, 20, ring);
		planet<Landing>("OwnLanding", -10, 5, Fraction.OWN, 20, ring);
		planet<Kamikazze>("OwnKamikaze", -10, -5, Fraction.OWN, 20, ring);
		// This planet also gets a 1-second clip named "move".
		planet<Dis>("OwnDis", -5, 6, Fraction.OWN, 20, ring).gameObject.AddComponent<Animation>().AddClip(clip(60), "move");
		planet<BigCannon>("OwnCannon", -5, -6, Fraction.OWN, 20, ring);
		planet<Planet>("EnemyPlanet", 10, 0, Fraction.GREEN, 20, ring);
		// The enemy cannon starts with only 2 units, against 20 on the other own and enemy
		// planets.
		planet<BigCannon>("EnemyCannon", 5, -6, Fraction.GREEN, 2, ring);
		Leech leech = planet<Leech>("EnemyLeech", 10, 5, Fraction.GREEN, 20, ring);
		leech.bridgeCost = 10;
		leech.leechPower = 1;
		leech.leechLineSample = leechLine;
		PowerSource power = planet<PowerSource>("EnemyPower", 10, -5, Fraction.GREEN, 20, ring);
		power.isLeach = false;
		GameObject energy = prefab(new GameObject("energy shot"));
		energy.AddComponent<Bullet>().speed = new Vector3(0, 0, 20);
		power.energyShoot = energy;
		planet<Defender>("EnemyDefender", 5, 6, Fraction.GREEN, 20, ring);
		Defender2 defender2 = planet<Defender2>("EnemyDefender2", -6, -1, Fraction.GREEN, 20, ring);
		defender2.shootPower = -3;
		defender2.shootTime = 1;
		defender2.unitsNumberToReload = 10;
		defender2.bulletsToReload = 5;
		defender2.bullets = 10;
		planet<Planet>("Neutral1", -3, 4, Fraction.NEUTRAL, 10, ring);
		planet<Planet>("Neutral2", 0, -3, Fraction.NEUTRAL, 15, ring);
	}

	/// <summary>The floating units label and the owner's ring, as the planet and ship prefabs carry them.</summary>
	static GameObject texted(GameObject go, GameObject ring) {
		go.AddComponent<SphereCollider>().radius = 3;
		PrefabText text = go.AddComponent<PrefabText>();
		// The label is drawn on the object itself.
		text.textObject = go;
		text.position = new Vector3(0, -1.5f, 0);
		text.scaleSpeed = new Vector3(2, 2, 2);
		text.fontSize = 20;
		Ring owner = go.AddComponent<Ring>();
		owner.target = go;
		owner.sample = ring;
		owner.scaleSpeed = new Vector3(12, 12, 12);
		return go;
	}

	static T planet<T>(string name, float x, float y, Fraction owner, int units, GameObject ring) where T : Planet {
		GameObject go = texted(place(name, new Vector3(x, y, 0)), ring);
		// This overrides the ship radius of 3 that texted set.
		go.GetComponent<SphereCollider>().radius = 0.5f;
		go.transform.localScale = new Vector3(2, 2, 2);
		T planet = go.AddComponent<T>();
		planet.fraction = owner;
		planet.units = units;
		return planet;
	}

	static GameObject explosion(string name) {
		GameObject go = prefab(new GameObject(name));
		go.AddComponent<Explosion>().explosionTime = 2;
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static void credits() {
		common().stopTime = false;
		new GameObject("Credits").AddComponent<CreditsScreenDialog>();
		GameObject outroObject = place("Outro", new Vector3(0, -3, 0));
		OutroText outro = outroObject.AddComponent<OutroText>();
		outroObject.AddComponent<TextMesh>();
		outroObject.AddComponent<MeshRenderer>();
		// As in the shop texts, "\\n" here is a backslash and an n, not a line break.
		outro.text = "The last enemy fleet is gone.\\nThe sectors are quiet again, and the planets grow in peace.";
		outro.textLen = 30;
		outro.speed = new Vector3(0, 3, 0);
		outro.alphaAfter = 6;
		outro.alphaTime = 2;
	}
}
