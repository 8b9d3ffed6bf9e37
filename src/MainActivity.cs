/*
 * Holds the game's shared state in statics: money, the summed farm profit, building levels,
 * upgrade centres and the placed farms and decorations. Update pays income per whole elapsed
 * second and every three seconds calls upgradableAction on each farm that isUpgradable. The
 * set...Cost methods turn a level into a geometric price and must rerun after that level changes.
 * Placing goes from showDialogsBuilding through onRotateClick to a confirm or cancel click, which
 * builds the object and ends in closeDialogsBuilding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainActivity : MonoBehaviour {
	/// <summary>
	/// Starting cash; both balances begin at it, and setFarmCost also uses it as the price of the
	/// first farm of the cheapest kind.
	/// </summary>
	public static float S_money = 150f;
	public static Number money = Number.convertToNumber(S_money);
	public static Number totalMoney = Number.convertToNumber(S_money);
	/// <summary>
	/// Sum of farm profits without the location and boost multipliers, which Update and the profit
	/// label apply on top.
	/// </summary>
	public static Number totalProfitsPerSecond = Number.convertToNumber(0);
	/// <summary>
	/// Filled by setLocationsCost, setSilloCost, setHouseCost and Decor.setBuyCost; each stays null
	/// until its setter has run.
	/// </summary>
	public static Number upgradeLocationsCost, upgradeSilloCost, upgradeHouseCost, buyDecorCost;

	public static int cropsIndex { get { return Crop.getIndex(); } set { Crop.setIndex(value); } }
	public static int bushesIndex { get { return Bush.getIndex(); } set { Bush.setIndex(value); } }
	public static int treesIndex { get { return Tree.getIndex(); } set { Tree.setIndex(value); } }
	public static int animalsIndex { get { return Animal.getIndex(); } set { Animal.setIndex(value); } }

	/// <summary>
	/// locationIndex indexes EntityActivity.locations and flagMaterials, silloIndex indexes sillos
	/// and offlineHours, and houseIndex picks the one house child to show.
	/// </summary>
	public static int locationIndex, silloIndex, houseIndex, decorIndex, fenceIndex;
	public static int soundVolume = 1;
	public static float musicVolume = 0.8f;
	public static int rateIndex, stopShowingRateDialog;
	public static bool showRateDialog;

	public static List<FarmObject> farmObjects = new List<FarmObject>();
	public static List<DecorObject> decorObjects = new List<DecorObject>();
	public static UpgradeCentre[] upgradeCentres = { new UpgradeCentre(), new UpgradeCentre(), new UpgradeCentre(), new UpgradeCentre() };

	/// <summary>
	/// On confirm, a non-null selectingEntity means a farm is being placed, otherwise
	/// selectingDecor is used; closeDialogsBuilding clears both.
	/// </summary>
	public static Entity selectingEntity;
	public static Decor selectingDecor;

	/// <summary>
	/// Offset from the camera to the ground point seen at screen centre; setCameraPosition
	/// subtracts it from a target so the target lands in the middle.
	/// </summary>
	public static Vector3 deltaCameraPosition;
	public static string errorString = "Something went wrong";

	public static MainActivity Instance;

	public Text moneyText, profitsText;
	public AudioSource audioSource, musicSource;
	public Toggle soundToggle, musicToggle;
	public GameObject[] sillos;
	public GameObject house;
	public GameObject[] upgradeCentresGameObjects;
	public GameObject emptyCropFarm;
	public GameObject flag;
	public Material[] flagMaterials;
	public GameObject particlePrefab;

	/// <summary>
	/// Indexed by an upgrade centre's upgradeIndex, so that index must stay between 0 and 3.
	/// </summary>
	static readonly int[] upgradeCentreAmounts = { 0, 5, 10, 20 };
	/// <summary>
	/// Hours of offline earnings indexed by silloIndex, which must therefore stay between 0 and 2.
	/// </summary>
	static readonly int[] offlineHours = { 2, 6, 12 };
	static HashSet<Transform> bouncing = new HashSet<Transform>();
	static int cameraMoves;

	float moneyTime, bounceTime;

	void Awake() {
		Instance = this;
		// Meets the plane y = 0 along the centre ray: origin.y 10 and direction.y -0.5 give a
		// factor of -20, landing 20 units along the ray at y 0; the ray must not be horizontal.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		Vector3 ground = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
		deltaCameraPosition = ground - Camera.main.transform.position;
	}

	void Update() {
		moneyTime += Time.deltaTime;
		if (moneyTime >= 1f) {
			// Only whole seconds are paid and the fraction carries over: moneyTime 2.3 pays two
			// seconds and keeps 0.3.
			int seconds = (int) moneyTime;
			moneyTime -= seconds;
			Number earned = totalProfitsPerSecond.multiply(seconds * EntityActivity.locations[locationIndex].multiplier * BoostActivity.boostMultiplier);
			money = money.add(earned);
			totalMoney = totalMoney.add(earned);
			checkButtons();
		}
		setMoneyText();

		bounceTime += Time.deltaTime;
		if (bounceTime >= 3f) {
			bounceTime = 0f;
			foreach (FarmObject farm in farmObjects) {
				if (farm.isUpgradable()) {
					farm.upgradableAction();
				}
			}
		}
	}

	static bool isShown(MonoBehaviour list) {
		return list != null && list.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Only lists on screen rebuild their button states; hidden ones are rechecked when a page is
	/// opened through UIActivity.checkPageButtons.
	/// </summary>
	public void checkButtons() {
		if (isShown(BuildList.Instance)) BuildList.Instance.checkAllButtons();
		if (isShown(UpgradeList.Instance)) UpgradeList.Instance.checkAllButtons();
		if (isShown(DecorList.Instance)) DecorList.Instance.checkAllButtons();
		if (isShown(LocationsDialog.Instance)) LocationsDialog.Instance.checkButton();
		if (isShown(SpecialBuildingsList.Instance)) {
			SpecialBuildingsList.Instance.checkUpgradeCentreButtons();
			SpecialBuildingsList.Instance.checkSilloButton();
			SpecialBuildingsList.Instance.checkHouseButton();
		}
	}

	//money and profits

	public void subtractMoney(Number cost) {
		money = money.subtract(cost);
		setMoneyText();
	}

	public static void setMoneyText() {
		Instance.moneyText.text = "$" + money;
	}

	/// <summary>
	/// Re-sums every farm's profit from scratch, so it must run after a farm is added or removed or
	/// a farm's profit changes.
	/// </summary>
	public static void setTotalProfitsPerSecond() {
		Number total = Number.convertToNumber(0);
		foreach (FarmObject farm in farmObjects) {
			total = total.add(farm.profit);
		}
		totalProfitsPerSecond = total;
		setTotalProfitsPerSecondText();
	}

	public static void setTotalProfitsPerSecondText() {
		// The label shows the rate after multipliers, unlike the stored total: 10 per second with
		// location multiplier 2 and boost 2 reads $40 / s.
		Instance.profitsText.text = "$" + totalProfitsPerSecond.multiply(EntityActivity.locations[locationIndex].multiplier * BoostActivity.boostMultiplier) + " / s";
	}

	public void setCropProfit(Entity entity) {
		// The entity's profit and upgrade cost are recomputed first, then each placed farm of that
		// entity reruns setProfit, and only then is the total re-summed from the farms.
		EntityActivity.setEntityProfit(entity);
		EntityActivity.setEntityUpgradeCost(entity);
		foreach (FarmObject farm in farmObjects) {
			if (farm.entity == entity) {
				farm.setProfit();
			}
		}
		setTotalProfitsPerSecond();
		if (BuildList.Instance != null) {
			BuildList.Instance.setData();
		}
	}

	public static void setUpgradeListTexts(Entity entity, Text iconText, Text upgradeIndexText, Text buyText) {
		iconText.text = "$" + entity.profit + " / s";
		upgradeIndexText.text = (entity.upgradeIndex + 1).ToString();
		buyText.text = LanguageActivity.getString("to_upgrade") + " ($" + entity.upgradeCost + ")";
	}

	//costs

	static Number cost(double start, float factor, int level) {
		// start × factor^level; setLocationsCost at locationIndex 2 gives 25000 × 400 =
		// 10,000,000, shown as 10M.
		return Number.convertToNumber(start).multiply(Number.pow(factor, level));
	}

	//a farm costs S_money for the first wheat plot, scaled like the entity's profit and by 1.25 for every farm of it already placed
	public static void setFarmCost() {
		for (int order = 0; order < 4; order++) {
			foreach (Entity entity in EntityActivity.getEntityList(order)) {
				// Traced for a crop at index 0 of order 0 with two of its farms placed: 150 ×
				// 1.25² = 234.375, times 1 and 1, shown as 234.
				entity.farmCost = cost(S_money, 1.25f, FarmObject.getEntityFarmAmount(entity))
					.multiply(Number.pow(ValuesLoader.getValue("profits_index_multiplier"), entity.index))
					.multiply(Number.pow(3, entity.entityOrder));
			}
		}
		if (BuildList.Instance != null) {
			BuildList.Instance.setData();
		}
	}

	public static void setBuyCost() {
		Crop.setBuyCost();
		Bush.setBuyCost();
		Tree.setBuyCost();
		Animal.setBuyCost();
		Decor.setBuyCost();
	}

	public static void setLocationsCost() {
		upgradeLocationsCost = cost(25000, 20, locationIndex);
	}

	public static void setSilloCost() {
		upgradeSilloCost = cost(5000, 20, silloIndex);
	}

	public static void setHouseCost() {
		upgradeHouseCost = cost(10000, 25, houseIndex);
	}

	public static void setUpgradeCentreCost(int i) {
		upgradeCentres[i].cost = cost(2500 * Math.Pow(3, i), 20, upgradeCentres[i].upgradeIndex);
	}

	public static void setUpgradeCentreAmount(int i) {
		upgradeCentres[i].amount = upgradeCentreAmounts[upgradeCentres[i].upgradeIndex];
	}

	public static void setMaxOfflineTime() {
		OfflineActivity.maxOfflineTime = offlineHours[silloIndex];
	}

	//placing

	public void showDialogsBuilding() {
		UIActivity.buildingFarm = true;
		UIActivity.viewingMainMenu = false;
		StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenu, UIActivity.mainMenuClosed, UIActivity.mainMenuSpeed, false));
		LevelManager.Instance.arrowObj.transform.eulerAngles = Vector3.zero;
	}

	//a decoration is picked: no farm is placed, and a fence starts as a straight piece
	public void resetArrowObject() {
		selectingEntity = null;
		fenceIndex = 0;
		EntityActivity.fence.decorPrefab = EntityActivity.Instance.decorGameObjects[0];
	}

	public void onRotateClick() {
		UIActivity.Instance.playClickSound();
		Transform arrow = LevelManager.Instance.arrowObj.transform;
		if (selectingDecor == EntityActivity.fence) {
			// Seven fence states cycle: 0 and 1 are straight at 0 and 90 degrees, 2 to 5 a corner
			// at 0, 90, 180 and 270, and 6 the crossing at 0; state 4 is the corner at 180.
			fenceIndex = (fenceIndex + 1) % 7;
			arrow.GetComponent<MeshFilter>().mesh = getFencePiece().GetComponent<MeshFilter>().sharedMesh;
			arrow.eulerAngles = new Vector3(0, fenceIndex < 2 ? fenceIndex * 90 : fenceIndex < 6 ? (fenceIndex - 2) * 90 : 0, 0);
		} else {
			arrow.eulerAngles += new Vector3(0, 90, 0);
		}
	}

	//straight fence for 0 and 1, corners for 2 to 5, crossing for 6
	GameObject getFencePiece() {
		if (fenceIndex < 2) return EntityActivity.Instance.decorGameObjects[0];
		return fenceIndex < 6 ? EntityActivity.Instance.cornerFence : EntityActivity.Instance.crossingFence;
	}

	public void onConfirmPositionClick() {
		UIActivity.Instance.playClickSound();
		if (selectingEntity != null) {
			// Money is taken before the object is built, and the price is read from whichever
			// selection is set.
			subtractMoney(selectingEntity.farmCost);
			placeFarm(selectingEntity, LevelManager.clickPosition);
		} else {
			subtractMoney(selectingDecor.cost);
			placeDecor(selectingDecor, LevelManager.clickPosition);
		}
		closeDialogsBuilding(true);
	}

	public void onCancelPositionClick() {
		UIActivity.Instance.playClickSound();
		closeDialogsBuilding(false);
	}

	void placeFarm(Entity entity, Vector3 position) {
		GameObject farm;
		// Animal farms clone their kind's farm base prefab; crops, trees and bushes start from an
		// empty GameObject that gets a mesh copied onto it.
		if (entity is Animal) {
			Animal animal = (Animal) entity;
			farm = Instantiate(animal.getAnimalFarmBase().getFarmBase(), position, Quaternion.identity);
			initiateAnimalFarm(farm, animal);
		} else {
			farm = new GameObject();
			if (entity is Crop) {
				initiateCropFarm(farm, ((Crop) entity).cropPrefab);
			} else {
				// Any entity that is neither Animal, Crop nor Tree is cast to Bush here, so
				// another kind would throw an InvalidCastException.
				initiateTreesFarm(farm, entity is Tree ? ((Tree) entity).treeStages[0] : ((Bush) entity).bushStages[0]);
			}
		}
		farm.transform.position = position;
		farm.name = "farm" + farmObjects.Count;
		addFarmObject(farm, position, 0, entity);
		// Prices and the profit total are refreshed only after addFarmObject has put the farm in
		// farmObjects.
		setFarmCost();
		setTotalProfitsPerSecond();
		StartCoroutine(setParticler(position));

		GooglePlayServicesActivity.unlockGettingStarted();
		if (entity == EntityActivity.chicken) {
			GooglePlayServicesActivity.unlockChickenAchievement();
		}
		GooglePlayServicesActivity.checkEntityAchievemens(entity.entityOrder);
		if (TutorialActivity.shouldTutorial) {
			StartCoroutine(TutorialActivity.Instance.waitOnThird());
		}
	}

	void placeDecor(Decor decor, Vector3 position) {
		Transform arrow = LevelManager.Instance.arrowObj.transform;
		// The clone takes the arrow's rotation, and a fence also swaps in the mesh of the piece
		// chosen by fenceIndex.
		GameObject prefabClone = Instantiate(decor.decorPrefab, position, arrow.rotation);
		if (decor == EntityActivity.fence) {
			prefabClone.GetComponent<MeshFilter>().mesh = getFencePiece().GetComponent<MeshFilter>().sharedMesh;
		}
		// Name and index come from the count before Add, so both match the list position.
		prefabClone.name = "decor" + decorObjects.Count;
		DecorObject decorObject = prefabClone.AddComponent<DecorObject>();
		addBoxCollider(prefabClone);
		prefabClone.tag = "Farm";
		decorObject.position = position;
		decorObject.index = decorObjects.Count;
		decorObject.decor = decor;
		// Yaw is stored rounded to whole degrees together with fenceIndex, the two values that
		// decide how the piece looks.
		decorObject.angle = Mathf.RoundToInt(arrow.eulerAngles.y);
		decorObject.fenceIndex = fenceIndex;
		decorObjects.Add(decorObject);
		StartCoroutine(setParticler(position));
		GooglePlayServicesActivity.checkDecorAchievemens();
	}

	void closeDialogsBuilding(bool placed) {
		foreach (GameObject dialog in new[] { UIActivity.Instance.confirmFarmPositionDialog, UIActivity.Instance.rotateDialog }) {
			if (dialog.activeSelf) {
				StartCoroutine(UIActivity.scaleRectTransform(dialog, false));
			}
		}
		LevelManager.Instance.arrowObj.SetActive(false);
		UIActivity.buildingFarm = false;
		selectingEntity = null;
		selectingDecor = null;

		//during the tutorial the third dialog brings the menus back; after a cancel the player needs the menu button to try again
		if (!TutorialActivity.shouldTutorial || !placed) {
			StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonShowed, UIActivity.mainMenuSpeed, true));
		}
		if (!TutorialActivity.shouldTutorial) {
			StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogShowed, UIActivity.mainMenuSpeed, true));
		}
	}

	/// <summary>
	/// The farm's index is the list count before Add, so it equals its list position, and the farm
	/// name set by placeFarm uses the same count; initiateFarm runs last, once the farm is already
	/// in farmObjects.
	/// </summary>
	public static void addFarmObject(GameObject farm, Vector3 position, int upgradeIndex, Entity entity) {
		FarmObject farmObject = farm.AddComponent<FarmObject>();
		farmObject.position = position;
		farmObject.upgradeIndex = upgradeIndex;
		farmObject.entity = entity;
		farmObject.index = farmObjects.Count;
		farm.tag = "Farm";
		addBoxCollider(farm);
		farmObjects.Add(farmObject);
		farmObject.initiateFarm();
	}

	public static void addBoxCollider(GameObject target) {
		BoxCollider box = target.AddComponent<BoxCollider>();
		// A unit cube raised by half its height, so it spans local y 0 to 1 above the object's
		// origin.
		box.size = new Vector3(1f, 1f, 1f);
		box.center = new Vector3(0f, 0.5f, 0f);
	}

	/// <summary>
	/// Renumbers after a removal so every index and name matches the list position again;
	/// DecorObject.deleteObject calls it after removing itself.
	/// </summary>
	public static void setAllFarmIndexs() {
		for (int i = 0; i < farmObjects.Count; i++) {
			farmObjects[i].index = i;
			farmObjects[i].name = "farm" + i;
		}
		for (int i = 0; i < decorObjects.Count; i++) {
			decorObjects[i].index = i;
			decorObjects[i].name = "decor" + i;
		}
	}

	static void setMesh(GameObject target, GameObject source) {
		target.AddComponent<MeshFilter>().mesh = source.GetComponent<MeshFilter>().sharedMesh;
		target.AddComponent<MeshRenderer>().materials = source.GetComponent<MeshRenderer>().sharedMaterials;
	}

	public void initiateCropFarm(GameObject farm, GameObject cropPrefab) {
		setMesh(farm, emptyCropFarm);
		for (int x = 0; x < 2; x++) {
			for (int z = 0; z < 2; z++) {
				GameObject plant = Instantiate(cropPrefab, farm.transform);
				// Four plants in a 2 × 2 grid named entity0 to entity3 by x * 2 + z; entity1 has x
				// 0, z 1 and sits at (-0.2, 0, -0.2). All start hidden, and a crop's entityAmount
				// of 4 matches them for showEntities.
				plant.name = "entity" + (x * 2 + z);
				plant.transform.localPosition = new Vector3(-0.2f + x * 0.4f, 0, 0.2f - z * 0.4f);
				plant.SetActive(false);
			}
		}
	}

	public void initiateTreesFarm(GameObject farm, GameObject stage) {
		setMesh(farm, stage);
	}

	public void initiateAnimalFarm(GameObject farmBase, Animal animal) {
		for (int i = 0; i < animal.entityAmount; i++) {
			GameObject child = Instantiate(animal.getAnimalPrefab(), farmBase.transform);
			child.name = "entity" + i;
			// Animals are spread evenly on a circle of radius 0.2 around the base; with four they
			// sit at 0, 90, 180 and 270 degrees, and only the first starts visible.
			float angle = i * 2f * Mathf.PI / animal.entityAmount;
			child.transform.position = farmBase.transform.position + new Vector3(0.2f * Mathf.Cos(angle), animal.getGameObjectHeight(), 0.2f * Mathf.Sin(angle));
			child.SetActive(i == 0);
			child.AddComponent<CharacterController>();
			child.AddComponent<AnimalController>().animal = animal;
		}
	}

	//world

	public void setSillos() {
		for (int i = 0; i < sillos.Length; i++) {
			sillos[i].SetActive(i <= silloIndex);
		}
		setMaxOfflineTime();
	}

	public void setHouseGameObject() {
		for (int i = 0; i < house.transform.childCount; i++) {
			house.transform.GetChild(i).gameObject.SetActive(i == houseIndex);
		}
	}

	public void setUpgradeCentreObject(int i) {
		upgradeCentresGameObjects[i].SetActive(upgradeCentres[i].upgradeIndex > 0);
	}

	public void setFlagObject() {
		flag.GetComponent<MeshRenderer>().material = flagMaterials[locationIndex];
	}

	public IEnumerator setParticler(Vector3 position) {
		GameObject particle = Instantiate(particlePrefab, position, Quaternion.identity);
		yield return new WaitForSeconds(2f);
		Destroy(particle);
	}

	//runs step with t from 0 up to 1 over 1 / speed seconds
	static IEnumerator animate(float speed, Action<float> step) {
		for (float t = 0f; t < 1f; t += Time.deltaTime * speed) {
			step(t);
			yield return null;
		}
		step(1f);
	}

	static IEnumerator bounce(Transform target, Action<float> apply) {
		// HashSet.Add returns false when the target is already bouncing, and the new bounce then
		// ends at once.
		if (!bouncing.Add(target)) yield break;
		// sin(t π) rises from 0 to 1 and back over a third of a second.
		yield return animate(3f, t => apply(Mathf.Sin(t * Mathf.PI)));
		bouncing.Remove(target);
	}

	public IEnumerator scaleGameObject(Transform target) {
		Vector3 scale = target.localScale;
		// The start scale is captured once, so the object swells to 1.2 times and returns to
		// exactly where it began.
		return bounce(target, s => target.localScale = scale * (1f + 0.2f * s));
	}

	public IEnumerator scaleGameObjectUp(Transform target) {
		Vector3 position = target.localPosition;
		return bounce(target, s => target.localPosition = position + Vector3.up * 0.3f * s);
	}

	//moves the camera so that it looks at target, zooming to fieldOfView; a newer move takes over from an older one
	public static IEnumerator setCameraPosition(Vector3 target, float fieldOfView, bool focus, bool keepViewing, float wait, float speed) {
		// The ticket is taken before the wait, so a move started during another's wait overtakes
		// it.
		int move = ++cameraMoves;
		UIActivity.focussingFarm = true;
		yield return new WaitForSeconds(wait);
		Camera camera = Camera.main;
		Vector3 from = camera.transform.position;
		// With focus false only the field of view changes; the camera's height is kept in both
		// cases.
		Vector3 to = focus ? target - deltaCameraPosition : from;
		to.y = from.y;
		float fromFieldOfView = camera.fieldOfView;
		yield return animate(speed, t => {
			if (move != cameraMoves) return;
			float s = Mathf.SmoothStep(0f, 1f, t);
			camera.transform.position = Vector3.Lerp(from, to, s);
			camera.fieldOfView = Mathf.Lerp(fromFieldOfView, fieldOfView, s);
		});
		// Only the latest move clears focussingFarm, so an overtaken one, which keeps looping
		// without touching the camera, cannot end it early.
		if (move == cameraMoves) {
			UIActivity.focussingFarm = false;
		}
	}

	public static IEnumerator moveGameObject(GameObject target, Vector3 position) {
		Vector3 from = target.transform.position;
		return animate(1.5f, t => target.transform.position = Vector3.Lerp(from, position, Mathf.SmoothStep(0f, 1f, t)));
	}

	//locations

	public void onUpgradeLocation() {
		// Requires a further location and enough money; otherwise the click is rejected with a
		// sound and a shake.
		if (locationIndex < EntityActivity.locations.Count - 1 && money.isGreaterOrEqualTo(upgradeLocationsCost)) {
			UIActivity.Instance.playClickSound();
			subtractMoney(upgradeLocationsCost);
			// The cost is paid at the old level, then the next price is computed from the new
			// index.
			locationIndex++;
			setLocationsCost();
			setFlagObject();
			LocationsDialog.Instance.setTexts();
			if (LocationsList.Instance != null) {
				LocationsList.Instance.setItems();
			}
			setTotalProfitsPerSecondText();
			GooglePlayServicesActivity.unlockMoveOutAchievement();
			StartCoroutine(setParticler(flag.transform.position));
		} else {
			UIActivity.Instance.playDisabledClickSound();
			StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
		}
	}

	public static void onRateIndex() {
		rateIndex++;
		if (rateIndex >= 5) {
			rateIndex = 0;
			showRateDialog = true;
		}
	}

	//sound and music

	public void startMusic() {
		musicSource.volume = musicVolume;
		if (!musicSource.isPlaying) {
			musicSource.Play();
		}
	}

	public void onSoundToggle(bool isOn) {
		soundVolume = isOn ? 1 : 0;
		audioSource.volume = soundVolume;
	}

	public void onMusicToggle(bool isOn) {
		musicVolume = isOn ? 0.8f : 0f;
		musicSource.volume = musicVolume;
	}

	public static string UppercaseFirst(string s) {
		if (string.IsNullOrEmpty(s)) return s;
		return char.ToUpper(s[0]) + s.Substring(1);
	}
}
