// The scenes that Unity would load, as plain objects: the names, tags, inspector fields and button listeners
// that the scripts expect, with blank placeholder art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Scene
{
	/// <summary>
	/// Root of every template object. Each build method creates it inactive first, because models,
	/// staged, pen and item parent to it. Its inactivity keeps the templates inactive in the
	/// hierarchy, so press ignores them.
	/// </summary>
	static Transform prefabs;

	/// <summary>
	/// Parents with worldPositionStays false, so the object keeps its local defaults under the
	/// parent; activation is set last.
	/// </summary>
	static GameObject go(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent, false);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Like go, but with a RectTransform sized width by height, 100 by 100 unless given.
	/// </summary>
	static GameObject ui(string name, Transform parent, bool active = true, float width = 100, float height = 100)
	{
		GameObject g = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			g.transform.SetParent(parent, false);
		g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		g.SetActive(active);
		return g;
	}

	static Text text(string name, Transform parent, bool active = true) => ui(name, parent, active).AddComponent<Text>();

	/// <summary>
	/// A null click leaves the button with no listener; label adds the child "Text" that label()
	/// looks up.
	/// </summary>
	static GameObject button(string name, Transform parent, UnityAction click, bool label = false, bool active = true)
	{
		GameObject g = ui(name, parent, active);
		g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		if (click != null)
			b.onClick.AddListener(click);
		if (label)
			text("Text", g.transform);
		return g;
	}

	/// <summary>
	/// Works only on buttons made with label set, since it finds their child named "Text".
	/// </summary>
	static Text label(GameObject button) => button.transform.Find("Text").GetComponent<Text>();

	static Toggle toggle(string name, Transform parent, UnityAction<bool> change)
	{
		Toggle t = ui(name, parent).AddComponent<Toggle>();
		t.onValueChanged.AddListener(change);
		return t;
	}

	/// <summary>
	/// The mesh and material take the object's name, which is what show prints for them.
	/// </summary>
	static GameObject model(string name, Transform parent = null, bool active = true)
	{
		GameObject g = go(name, parent, active);
		g.AddComponent<MeshFilter>().mesh = new Mesh(name);
		g.AddComponent<MeshRenderer>().material = new Material(name);
		return g;
	}

	static BoxCollider box(GameObject g, Vector3 size, Vector3 centre)
	{
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = size;
		c.center = centre;
		return c;
	}

	/// <summary>
	/// count templates under prefabs named name0 to name{count-1}, e.g. Crop0 to Crop19.
	/// </summary>
	static GameObject[] models(string name, int count) => Enumerable.Range(0, count).Select(i => model(name + i, prefabs)).ToArray();

	/// <summary>
	/// Twenty templates, each with children Stage0 to Stage2, e.g. Tree7/Stage2.
	/// </summary>
	static GameObject[] staged(string name)
	{
		return Enumerable.Range(0, 20).Select(i =>
		{
			GameObject g = go(name + i, prefabs);
			for (int s = 0; s < 3; s++)
				model("Stage" + s, g.transform);
			return g;
		}).ToArray();
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main finds, which tap uses to convert world points; the
	/// camera sits 40 units up with a 20 degree field of view.
	/// </summary>
	static Camera camera()
	{
		GameObject g = go("Main Camera");
		g.tag = "MainCamera";
		g.transform.position = new Vector3(0, 40, 0);
		Camera c = g.AddComponent<Camera>();
		c.fieldOfView = 20;
		return c;
	}

	static GameObject pen()
	{
		GameObject g = model("Pen", prefabs);
		for (int i = 0; i < 4; i++)
		{
			GameObject fence = model("Fence", g.transform);
			fence.tag = "Fence";
			// Each fence is turned 90 degrees more than the last and pushed 0.5 out along its own
			// forward axis: 0 gives (0, 0, 0.5), 90 gives (0.5, 0, 0), 180 gives (0, 0, -0.5) and
			// 270 gives (-0.5, 0, 0).
			fence.transform.localEulerAngles = new Vector3(0, 90 * i, 0);
			fence.transform.localPosition = fence.transform.localRotation * new Vector3(0, 0, 0.5f);
			// A thin 0.9 by 0.5 collider whose centre is raised 0.25 so its bottom rests at y = 0,
			// with FenceCollision on the same object.
			box(fence, new Vector3(0.9f, 0.5f, 0.1f), new Vector3(0, 0.25f, 0));
			fence.AddComponent<FenceCollision>();
		}
		return g;
	}

	// The objects EntityActivity's arrays hold, which both scenes need.
	static EntityActivity entities(GameObject holder)
	{
		EntityActivity e = holder.AddComponent<EntityActivity>();
		e.defaultAnimalFarmBaseGameObject = pen();
		e.beeFarmBaseGameObject = model("Hive", prefabs);
		e.animalArrowGameObject = model("PenArrow", prefabs);
		e.cropGameObjects = models("Crop", 20);
		e.treesLists = staged("Tree");
		e.bushesLists = staged("Bush");
		e.animalGameObjects = models("Animal", 20);
		e.decorGameObjects = models("Decor", 20);
		e.cornerFence = model("CornerFence", prefabs);
		e.crossingFence = model("CrossingFence", prefabs);
		// Seven location flag sprites, Flag0 to Flag6, matching the seven flag materials in
		// buildGame.
		e.locationSprites = Enumerable.Range(0, 7).Select(i => new Sprite("Flag" + i)).ToArray();
		return e;
	}

	/// <summary>
	/// Crop-testing scene: a camera and a GameManager with EntityActivity, a disabled MainActivity
	/// and CropTesting, which gets the same templates as EntityActivity plus its own scene parents.
	/// </summary>
	public static void buildCropTesting()
	{
		// prefabs must exist before entities and the model calls that parent to it.
		prefabs = go("Prefabs", null, false).transform;
		camera();
		GameObject holder = go("GameManager");
		EntityActivity e = entities(holder);
		// Disabled, so Unity runs neither its Start nor its Update.
		holder.AddComponent<MainActivity>().enabled = false;
		CropTesting t = holder.AddComponent<CropTesting>();
		t.farmPrefab = model("EmptyCropFarm", prefabs);
		// ToList copies the arrays into new lists, so CropTesting's lists and EntityActivity's
		// arrays are separate containers holding the same objects.
		t.crops = e.cropGameObjects.ToList();
		t.trees = e.treesLists.ToList();
		t.bushes = e.bushesLists.ToList();
		t.animalGameObjects = e.animalGameObjects;
		t.beeFarmBaseGameObject = e.beeFarmBaseGameObject;
		t.defaultAnimalFarmBaseGameObject = e.defaultAnimalFarmBaseGameObject;
		t.animalArrowGameObject = e.animalArrowGameObject;
		t.cropsParent = go("Crops").transform;
		t.treesParent = go("Trees").transform;
		t.bushesParent = go("Bushes").transform;
		t.animalsParent = go("Animals").transform;
	}

	/// <summary>
	/// Full game: one GameManager holds every activity component, then the world and the interface
	/// are built and wired into their fields and button listeners.
	/// </summary>
	public static void buildGame()
	{
		prefabs = go("Prefabs", null, false).transform;
		Camera cam = camera();
		cam.gameObject.AddComponent<CameraScroll>();
		GameObject holder = go("GameManager");
		MainActivity main = holder.AddComponent<MainActivity>();
		UIActivity uia = holder.AddComponent<UIActivity>();
		EntityActivity entityActivity = entities(holder);
		LanguageActivity lang = holder.AddComponent<LanguageActivity>();
		TranslateActivity tr = holder.AddComponent<TranslateActivity>();
		holder.AddComponent<OfflineActivity>();
		TutorialActivity tut = holder.AddComponent<TutorialActivity>();
		BoostActivity boost = holder.AddComponent<BoostActivity>();
		holder.AddComponent<AdActivity>().gameId = "rewarded";
		LevelManager level = holder.AddComponent<LevelManager>();
		GooglePlayServicesActivity gps = holder.AddComponent<GooglePlayServicesActivity>();
		BlockManager blocks = holder.AddComponent<BlockManager>();
		CarSpawner cars = holder.AddComponent<CarSpawner>();
		Compass compass = holder.AddComponent<Compass>();
		holder.AddComponent<FPSScript>();
		go("EventSystem").AddComponent<EventSystem>();
		// Two separate AudioSources on the same object: the first becomes audioSource and the
		// second musicSource.
		main.audioSource = holder.AddComponent<AudioSource>();
		main.musicSource = holder.AddComponent<AudioSource>();
		uia.clickSound = new AudioClip("Click");
		uia.disabledClickSound = new AudioClip("DisabledClick");
		uia.swipeSound = new AudioClip("Swipe");
		uia.selectingFarmSound = new AudioClip("SelectingFarm");

		// The world.
		GameObject house = model("House");
		// The house sits at z = 5 with children Level0 to Level2.
		house.transform.position = new Vector3(0, 0, 5);
		for (int i = 0; i < 3; i++)
			model("Level" + i, house.transform);
		main.house = house;
		compass.house = house.transform;
		// Three inactive silos tagged Sillo stand in a row at x = -3, -4 and -5. Each has a 1 by 3
		// by 1 collider centred 1.5 up so it stands on the ground, and a ListItem with index 4.
		main.sillos = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject s = model("Sillo" + i, null, false);
			s.tag = "Sillo";
			s.transform.position = new Vector3(-3 - i, 0, 6);
			s.AddComponent<ListItem>().index = 4;
			box(s, new Vector3(1, 3, 1), new Vector3(0, 1.5f, 0));
			return s;
		}).ToArray();
		// Four inactive upgrade centres at x = 3, 5, 7 and 9 along z = 7.
		main.upgradeCentresGameObjects = Enumerable.Range(0, 4).Select(i =>
		{
			GameObject c = model("UpgradeCentre" + i, null, false);
			c.transform.position = new Vector3(3 + 2 * i, 0, 7);
			return c;
		}).ToArray();
		main.flag = model("Flag");
		main.flag.transform.position = new Vector3(2, 0, 5);
		main.flagMaterials = Enumerable.Range(0, 7).Select(i => new Material("Flag" + i)).ToArray();
		main.emptyCropFarm = model("EmptyCropFarm", prefabs);
		main.particlePrefab = go("Particles", prefabs);
		main.particlePrefab.AddComponent<ParticleSystem>();
		level.roadPrefab = model("Road");
		// The road is a scene object, not a template, placed at z = -40.
		level.roadPrefab.transform.position = new Vector3(0, 0, -40);
		level.arrowObj = model("Arrow");
		model("MaskDepth", level.arrowObj.transform);
		model("Generator").AddComponent<Generator>().transform.position = new Vector3(-6, 1, 4);
		// The ground template is tagged Plane. Its 30 by 0.1 by 30 collider is centred at y =
		// -0.05, so the top face lies at y = 0, the plane that tap aims at. BlockManager uses it
		// as its prefab.
		GameObject ground = model("Ground", prefabs);
		ground.tag = "Plane";
		box(ground, new Vector3(30, 0.1f, 30), new Vector3(0, -0.05f, 0));
		blocks.prefab = ground;
		blocks.cameraObject = cam.gameObject;
		blocks.materials = new[] { new Material("Grass") };
		cars.carPrefabs = models("Car", 3).ToList();
		cars.carsParent = go("Cars");
		cars.particlePrefab = main.particlePrefab;

		// The interface.
		Transform canvas = ui("Canvas", null, true, Screen.width, Screen.height).transform;
		ui("BackgroundCanvas", null, true, Screen.width, Screen.height);
		text("FPSText", canvas);

		GameObject money = ui("MoneyDialog", canvas);
		// One money dialog object is shared by UIActivity and BoostActivity.
		uia.moneyDialog = boost.moneyDialog = money;
		main.moneyText = text("Text", money.transform);
		main.profitsText = text("ProfitText", money.transform);
		boost.boostText = text("BoostText", money.transform);
		boost.boostText.text = "2x";
		uia.addMoneyDialog = ui("AddMoneyDialog", canvas, false);
		text("Text", uia.addMoneyDialog.transform);
		tr.boostsText = text("Boosts", canvas);
		// The boost button and the restart dialog both start a boost.
		boost.boostButton = button("Boost", canvas, boost.onStartBoostClick, true);
		tr.boostTimeText = label(boost.boostButton);
		boost.boostIcon = ui("BoostIcon", canvas);
		boost.boostIcon.AddComponent<Image>();
		boost.boostIcon.AddComponent<CanvasGroup>();
		ui("slider", boost.boostIcon.transform).AddComponent<Image>();
		boost.timeText = text("Time", boost.boostIcon.transform);
		boost.restartDialog = button("RestartDialog", canvas, boost.onStartBoostClick, true);
		tr.restartBoostText = label(boost.restartDialog);
		boost.giftIcon = button("GiftIcon", canvas, boost.onStartGiftClick);
		ui("slider", boost.giftIcon.transform).AddComponent<Image>();
		boost.giftButton = button("GiftButton", canvas, boost.onStartGiftClick, true);
		boost.giftDialog = ui("GiftDialog", canvas);
		Transform gift = boost.giftDialog.transform;
		tr.specialGiftTitle = text("Title", gift);
		tr.giftText = text("Text", gift);
		tr.watchAdText = text("WatchAd", gift);
		text("MoneyText", gift);
		tr.viewAdText = label(button("ViewAd", gift, boost.redeemGift, true));
		// cancelButtons gathers every Cancel button: this one and those of the position, delete
		// and reset dialogs.
		tr.cancelButtons.Add(button("Cancel", gift, boost.disableGiftDialog, true));

		GameObject compassPanel = ui("Compass", canvas, false);
		compass.arrow = ui("Arrow", compassPanel.transform).GetComponent<RectTransform>();
		button("CompassButton", compassPanel.transform, compass.onCompassButton);

		// Blur starts inactive and has no listener.
		uia.blur = button("Blur", canvas, null, false, false);
		uia.mainMenuButton = tut.mainMenuButton = button("MainMenuButton", canvas, uia.onMainMenuClick);
		tr.moreText = label(button("More", canvas, uia.onMoreClick, true));

		// The main menu and its pages.
		GameObject menu = uia.mainMenu = ui("MainMenu", canvas, false);
		// The menu starts at UIActivity's closed position.
		menu.GetComponent<RectTransform>().anchoredPosition = UIActivity.mainMenuClosed;
		button("Close", menu.transform, uia.onCloseMainMenuClick);
		button("Locations", menu.transform, uia.onLocationsClick);
		string[] pageNames = { "Build", "Upgrades", "Decorations", "SpecialBuildings" };
		// Select's index gives each tab lambda its own i, so BuildTab calls onNewPageClick(0) and
		// SpecialBuildingsTab calls onNewPageClick(3); each page starts inactive.
		uia.menuButtons = pageNames.Select((n, i) => button(n + "Tab", menu.transform, () => uia.onNewPageClick(i))).ToArray();
		uia.pages = pageNames.Select(n => ui(n + "Page", menu.transform, false)).ToArray();
		string[] orders = { "Crops", "Bushes", "Trees", "Animals" };
		Transform page = uia.pages[0].transform;
		uia.buildPageTitle = text("Title", page);
		for (int i = 0; i < 8; i++)
		{
			// Eight order buttons: i = 0 to 3 go on the Build page and call onBuildOrderClick, and
			// i = 4 to 7 go on the Upgrades page and call onUpgradeOrderClick. The lambdas capture
			// the per-iteration order, not the shared loop variable i, so i = 5 gives Bushes and
			// onUpgradeOrderClick(1).
			int order = i % 4;
			button(orders[order], uia.pages[i / 4].transform, i < 4 ? () => uia.onBuildOrderClick(order) : () => uia.onUpgradeOrderClick(order));
		}
		// The build list lives at Build page/Viewport/Build; its item template has Name, Profit
		// and an Image child holding IndexText.
		BuildList build = list<BuildList>(page, "Build");
		build.itemPrefab = item("BuildItem", "Name", "Profit", "Image/IndexText");
		build.notAvailableTextPrefab = text("NotAvailable", prefabs).gameObject;
		build.title = uia.buildPageTitle;

		page = uia.pages[1].transform;
		uia.upgradePageTitle = text("Title", page);
		UpgradeList upgrades = list<UpgradeList>(page, "Upgrades");
		upgrades.itemPrefab = item("UpgradeItem", "Name", "Text", "Image/UpgradeIndexText");
		// The upgrades list ends with a BuyNewEntity template button that has a caption and no
		// listener.
		upgrades.lastItemPrefab = button("BuyNewEntity", prefabs, null, true);

		page = uia.pages[2].transform;
		tr.decorationText = text("Title", page);
		DecorList decors = list<DecorList>(page, "Decorations");
		decors.itemPrefab = item("DecorItem", "Name");
		decors.lastItemPrefab = button("BuyNewDecor", prefabs, null, true);

		page = uia.pages[3].transform;
		tr.specialBuildingTitle = text("Title", page);
		SpecialBuildingsList special = list<SpecialBuildingsList>(page, "SpecialBuildings");
		// Special building items use Title, AmountText, LevelText and ExplanationText, and
		// LevelManager gets the list's RectTransform.
		special.itemPrefab = item("SpecialBuildingItem", "Title", "AmountText", "LevelText", "ExplanationText");
		level.specialBuildingScrollable = special.GetComponent<RectTransform>();

		// Placing a farm or decoration.
		uia.confirmFarmPositionDialog = ui("ConfirmPositionDialog", canvas, false);
		Transform confirm = uia.confirmFarmPositionDialog.transform;
		tr.selectPositionText = text("Title", confirm);
		tr.positionConfirmationText = text("Text", confirm);
		// Yes and Cancel call MainActivity's position handlers; Rotate has its own dialog.
		button("Yes", confirm, main.onConfirmPositionClick);
		tr.cancelButtons.Add(button("Cancel", confirm, main.onCancelPositionClick, true));
		uia.rotateDialog = ui("RotateDialog", canvas, false);
		button("Rotate", uia.rotateDialog.transform, main.onRotateClick);

		// A farm's or decoration's dialog.
		uia.objectDialog = ui("ObjectDialog", canvas, false);
		Transform farm = uia.objectDialog.transform;
		// ObjectDialog is a component on the dialog itself and holds its texts and Upgrade button;
		// Upgrade calls LevelManager.onUpgradeFarm.
		ObjectDialog objectDialog = uia.objectDialog.AddComponent<ObjectDialog>();
		objectDialog.titleText = text("Title", farm);
		objectDialog.profitsText = text("Profit", farm);
		objectDialog.levelText = text("Level", farm);
		objectDialog.upgradeButton = button("Upgrade", farm, level.onUpgradeFarm, true);
		tr.deleteText = label(button("Delete", farm, uia.onDeleteClick, true));
		button("Close", farm, uia.onFarmMenuExitClick);
		uia.deleteDialog = ui("DeleteDialog", canvas, false);
		Transform delete = uia.deleteDialog.transform;
		tr.deleteTitle = text("Title", delete);
		tr.deleteConfirmationText = text("Text", delete);
		button("Yes", delete, uia.onDeleteConfirmClick);
		tr.cancelButtons.Add(button("Cancel", delete, uia.onDeleteCancelClick, true));

		// Dialogs.
		uia.welcomeBackDialog = ui("WelcomeBackDialog", canvas, false);
		// The welcome back dialog carries a CanvasGroup.
		uia.welcomeBackDialog.AddComponent<CanvasGroup>();
		Transform welcome = uia.welcomeBackDialog.transform;
		tr.welcomeBackText = text("Title", welcome);
		text("Text", welcome);
		button("Collect", welcome, uia.onCollectClick);
		tr.doubleText = label(button("Redouble", welcome, uia.onRedoubleClick, true));

		uia.newCropDialog = ui("NewCropDialog", canvas, false);
		Transform newCrop = uia.newCropDialog.transform;
		uia.newCropDialogTitle = text("Title", newCrop);
		text("Text", newCrop);
		button("Close", newCrop, uia.onCloseNewCropClick);
		// Share is wired to the upgrades list, not to UIActivity.
		button("Share", newCrop, upgrades.onShareNewCropButton);

		uia.locationsDialog = ui("LocationsDialog", canvas, false);
		Transform locations = uia.locationsDialog.transform;
		// LocationsDialog holds the name, bonus, flag image and MoveOut caption; prevObject holds
		// a Previous section with its own Locations list.
		LocationsDialog locationsDialog = uia.locationsDialog.AddComponent<LocationsDialog>();
		tr.locationsTitle = text("Title", locations);
		tr.newLocationText = text("NewLocation", locations);
		locationsDialog.nameText = text("Name", locations);
		locationsDialog.bonusText = text("Bonus", locations);
		locationsDialog.image = ui("Flag", locations).AddComponent<Image>();
		locationsDialog.buttonText = label(button("MoveOut", locations, locationsDialog.onUpgradeLocations, true));
		button("Close", locations, uia.onCloseLocationsClick);
		locationsDialog.prevObject = ui("Previous", locations);
		tr.prevLocationsText = text("Title", locationsDialog.prevObject.transform);
		LocationsList previous = list<LocationsList>(locationsDialog.prevObject.transform, "Locations");
		// The location item template is 300 by 200, with a Text and an Image child.
		previous.itemPrefab = ui("LocationItem", prefabs, true, 300, 200);
		text("Text", previous.itemPrefab.transform);
		ui("Image", previous.itemPrefab.transform).AddComponent<Image>();

		uia.savedGamesDialog = ui("SavedGamesDialog", canvas, false);
		Transform saved = uia.savedGamesDialog.transform;
		tr.backupAvailableText = text("Title", saved);
		gps.savedGamesDialogText = text("Text", saved);
		tr.wouldyouliketoloaditText = text("Question", saved);
		tr.yesText = label(button("Yes", saved, gps.acceptSaveClick, true));
		tr.noText = label(button("No", saved, gps.declineSaveClick, true));
		gps.moneyAchievements = new[] { "MILLION_ACHIEVEMENT_ID", "BILLION_ACHIEVEMENT_ID", "TRILLION_ACHIEVEMENT_ID" };
		gps.multipliers = new[] { Number.Multiplier.Million, Number.Multiplier.Billion, Number.Multiplier.Trillion };
		// Four entity achievement keys, in the same Crops, Bushes, Trees, Animals order used by
		// the order buttons.
		gps.entityAchievements = new[] { "CROPS_ACHIEVEMENT_ID", "BUSHES_ACHIEVEMENT_ID", "TREES_ACHIEVEMENT_ID", "ANIMALS_ACHIEVEMENT_ID" };

		uia.rateDialog = ui("RateDialog", canvas, false);
		Transform rate = uia.rateDialog.transform;
		tr.rateTitleText = text("Title", rate);
		tr.rateText = text("Text", rate);
		button("Rate", rate, uia.onRateClick);
		tr.rateLaterText = label(button("Later", rate, uia.onRateLaterClick, true));
		tr.rateNeverText = label(button("Never", rate, uia.onRateNeverClick, true));

		// The settings ("more") dialog and its pages.
		uia.moreDialog = ui("MoreDialog", canvas, false);
		Transform more = uia.moreDialog.transform;
		uia.settingsTitle = text("Title", more);
		button("Close", more, uia.onCloseMoreClick);
		string[] settingsNames = { "Statistics", "GameServices", "Settings", "About", "Reset" };
		for (int i = 0; i < 5; i++)
		{
			// index is a per-iteration copy, so each tab passes its own page number from 0 to 4.
			int index = i;
			button(settingsNames[i] + "Tab", more, () => uia.onSettingsPageClick(index));
		}
		uia.settingsPages = settingsNames.Select(n => ui(n + "Page", more, false)).ToArray();
		page = uia.settingsPages[0].transform;
		// StatsDialog sits on the Statistics page; each value Text has a label Text beside it for
		// TranslateActivity.
		StatsDialog stats = uia.settingsPages[0].AddComponent<StatsDialog>();
		tr.totalMoneyEarnedText = text("TotalMoneyLabel", page);
		stats.totalMoneyText = text("TotalMoney", page);
		tr.currentLocationBoostText = text("LocationBoostLabel", page);
		stats.locationBoostText = text("LocationBoost", page);
		tr.numberofFarmsText = text("FarmsLabel", page);
		stats.placedFarmsText = text("Farms", page);
		tr.numberofDecorationsText = text("DecorationsLabel", page);
		stats.placedDecorsText = text("Decorations", page);
		tr.numberofAnimalsText = text("AnimalsLabel", page);
		stats.numberOfAnimalsText = text("Animals", page);
		page = uia.settingsPages[1].transform;
		// uia keeps the LogIn Button component itself, not its object.
		uia.logInButton = button("LogIn", page, uia.onLogInClick, true).GetComponent<Button>();
		tr.achievementsText = label(button("Achievements", page, uia.onAchievementsClick, true));
		tr.leaderboardsText = label(button("Leaderboards", page, uia.onLeaderboardsClick, true));
		page = uia.settingsPages[2].transform;
		tr.languagesText = text("Languages", page);
		tr.languageText = text("Language", page);
		lang.languageImage = ui("LanguageImage", page).AddComponent<Image>();
		lang.languageSprites = new Sprite[9];
		uia.languageButtons = new RectTransform[9];
		for (int i = 0; i < 9; i++)
		{
			int index = i;
			// The nine buttons and sprites are named after LanguageActivity.Language values 0 to
			// 8, and the buttons are placed 100 px apart, so index 3 sits at x = 300.
			string name = ((LanguageActivity.Language)i).ToString();
			lang.languageSprites[i] = new Sprite(name);
			uia.languageButtons[i] = button(name, page, () => lang.onSelectLanguageClick(index)).GetComponent<RectTransform>();
			uia.languageButtons[i].anchoredPosition = new Vector2(100 * i, 0);
		}
		uia.languageMarker = ui("LanguageMarker", page).GetComponent<RectTransform>();
		tr.soundText = text("SoundLabel", page);
		// The Sound and Music toggles report changes to MainActivity.
		main.soundToggle = toggle("Sound", page, main.onSoundToggle);
		tr.musicText = text("MusicLabel", page);
		main.musicToggle = toggle("Music", page, main.onMusicToggle);
		page = uia.settingsPages[3].transform;
		tr.informationTitle = text("Title", page);
		tr.madebyText = text("MadeBy", page);
		page = uia.settingsPages[4].transform;
		tr.resetProgressText = text("Title", page);
		tr.resettingText = text("Text", page);
		// resetTexts collects both Reset captions: the page button's and the confirm dialog's.
		tr.resetTexts.Add(label(button("Reset", page, uia.onResetClick, true)));
		uia.resetDialog = ui("ResetDialog", canvas, false);
		tr.resetWarningText = text("Text", uia.resetDialog.transform);
		tr.resetTexts.Add(label(button("Reset", uia.resetDialog.transform, uia.onResetConfirmClick, true)));
		tr.cancelButtons.Add(button("Cancel", uia.resetDialog.transform, uia.onResetCancelClick, true));

		// The tutorial.
		tut.parent = ui("Tutorial", canvas, false);
		Transform tutorial = tut.parent.transform;
		// Three tutorial dialogs sit under an inactive Tutorial parent, each starting inactive;
		// their Next captions are gathered in nextTexts.
		tut.firstDialog = ui("FirstDialog", tutorial, false);
		tr.tutHelloThereText = text("Title", tut.firstDialog.transform);
		tr.tutYourFarmText = text("Text", tut.firstDialog.transform);
		tr.tutEmptyText = text("Text2", tut.firstDialog.transform);
		tr.nextTexts.Add(label(button("Next", tut.firstDialog.transform, tut.toSecondStageButton, true)));
		tut.secondDialog = ui("SecondDialog", tutorial, false);
		tr.tutBeginText = text("Title", tut.secondDialog.transform);
		tr.tutFirstText = text("Text", tut.secondDialog.transform);
		tr.nextTexts.Add(label(button("Next", tut.secondDialog.transform, tut.onSecondButtonClick, true)));
		tut.thirdDialog = ui("ThirdDialog", tutorial, false);
		tr.tutGoodJobText = text("Title", tut.thirdDialog.transform);
		tr.tutBasicsText = text("Text", tut.thirdDialog.transform);
		tr.tutDiscoverText = text("Text2", tut.thirdDialog.transform);
		tr.nextTexts.Add(label(button("Next", tut.thirdDialog.transform, tut.onThirdButtonClick, true)));
		tut.upgradeText = ui("UpgradeHint", canvas, false);
		// The upgrade hint's Text is on the hint object itself, not on a child.
		tr.upgradeTutorialText = tut.upgradeText.AddComponent<Text>();
	}

	// A list on a page: page/Viewport/<name>, the list object holding its items.
	static T list<T>(Transform page, string name) where T : Component
	{
		// The viewport and the list are both 1000 by 1560.
		GameObject viewport = ui("Viewport", page, true, 1000, 1560);
		return ui(name, viewport.transform, true, 1000, 1560).AddComponent<T>();
	}

	// A list item prefab: a ListItem with a Button (its caption "Text") and the named texts.
	static GameObject item(string name, params string[] texts)
	{
		// Item templates are 900 by 200 under prefabs, with a ListItem and a captioned child
		// Button.
		GameObject g = ui(name, prefabs, true, 900, 200);
		g.AddComponent<ListItem>();
		button("Button", g.transform, null, true);
		foreach (string t in texts)
		{
			// A text given as "Parent/Name" goes under the child Parent, reusing it if it exists
			// and creating it otherwise. Only the first and last parts are used, so
			// "Image/IndexText" makes Image and then IndexText inside it.
			string[] parts = t.Split('/');
			Transform parent = g.transform;
			if (parts.Length > 1)
				parent = g.transform.Find(parts[0]) ?? ui(parts[0], g.transform).transform;
			text(parts[parts.Length - 1], parent);
		}
		return g;
	}
}
