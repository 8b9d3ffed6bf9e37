/*
 * Builds a horizontal strip of six rows from one prefab: rows 0 to 3 are the upgrade centres of
 * the four entity kinds, row 4 the silos and row 5 the house. setItems recreates and lays out the
 * rows, wires their buttons and caches the silo and house Text references, then setData writes
 * every text from MainActivity state. Each click handler checks the level limit and the money,
 * subtracts the cost, raises the matching index in MainActivity, recomputes the next cost and
 * refreshes its row. Rows are found again by the names setItems gives them, so those names tie the
 * methods together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpecialBuildingsList : MonoBehaviour
{
	public GameObject itemPrefab;
	/// <summary>
	/// setItems fills only slots 0 to 3, one per upgrade centre row, and checkUpgradeCentreButtons
	/// reads the same four.
	/// </summary>
	public static GameObject[] UpgradeCentreButtons = new GameObject[5];

	int itemCount;

	public static SpecialBuildingsList Instance;

	RectTransform rowRectTransform;
	RectTransform containerRectTransform;

	/// <summary>
	/// The prefab size is read once in Awake and sets both the slot spacing and the size of each
	/// row.
	/// </summary>
	float width, height;

	// Sillo
	Text silloAmountText, silloButtonText, silloLevelText, silloExplanationText;
	/// <summary>
	/// Reassigned on every setItems, so it refers to the silo button of the most recently built
	/// strip.
	/// </summary>
	public static Button silloButton;

	// House
	Text houseAmountText, houseButtonText, houseLevelText, houseExplanationText;
	public static Button houseButton;

	public void Awake()
	{
		// The RectTransform of the prefab
		rowRectTransform = itemPrefab.GetComponent<RectTransform>();

		// The RectTransform of the container
		containerRectTransform = gameObject.GetComponent<RectTransform>();

		// Width and height of the prefab
		width = rowRectTransform.rect.width;
		height = rowRectTransform.rect.height;

		Instance = this;
		// setItems runs in Awake, so the rows and their cached Text fields exist as soon as the
		// object wakes, before its own Start.
		setItems();
	}

	void Start()
	{

	}

	// Items
	public void setItems()
	{
		// Destroys every item in the list
		foreach (Transform child in gameObject.transform)
		{
			// Clearing first keeps a rebuild from stacking a second set of rows.
			Destroy(child.gameObject);
		}

		// 4 Upgrade Centres + sillo's + houses
		itemCount = 6;

		// Each slot takes 1.1 prefab widths; for example a 200-wide prefab gives 6 × 200 × 1.1 =
		// 1320 units of scrollable width.
		float scrollableWidth = width * itemCount * 1.1f;

		// Sets width and height of the container
		containerRectTransform.offsetMin = new Vector2(0, containerRectTransform.offsetMin.y);
		// The left edge stays at the anchor and the right edge moves out by the scrollable width,
		// so the container becomes that much wider than its anchors.
		containerRectTransform.offsetMax = new Vector2(scrollableWidth, containerRectTransform.offsetMax.y);

		for (int i = 0; i < itemCount; i++)
		{
			GameObject newItem = Instantiate(itemPrefab);
			newItem.name = "special_building" + i;

			// The stored index lets onUpgradeUpgradeCentre recover which centre a clicked row
			// belongs to.
			newItem.GetComponent<ListItem>().index = i;

			Button button = getButton(newItem);
			// Only rows 0 to 3 get the upgrade centre listener; rows 4 and 5 are found by name
			// below and given the silo and house listeners instead.
			if (i < 4) {
				// newItem is declared inside the loop, so each closure keeps its own row.
				button.onClick.AddListener(() => {
					onUpgradeUpgradeCentre(newItem);
				});
				UpgradeCentreButtons[i] = button.gameObject;
			}

			newItem.transform.SetParent(gameObject.transform, false);

			RectTransform rectTransform = newItem.GetComponent<RectTransform>();
			// x starts half the container width left of centre, then adds 1.1 widths per index and
			// a margin of 25; with a 1320 container, width 200 and i = 2: -660 + 440 + 25 = -195.
			float x = -containerRectTransform.rect.width / 2 + width * i * 1.1f + 25;
			float y = -containerRectTransform.rect.height / 2;
			rectTransform.offsetMin = new Vector2(x, y);

			// offsetMax is offsetMin plus the prefab size, so each row keeps the prefab's width
			// and height.
			x = rectTransform.offsetMin.x + width;
			y = rectTransform.offsetMin.y + height;
			rectTransform.offsetMax = new Vector2(x, y);
		}

		// Sillo
		GameObject newSilloItem = transform.Find("special_building" + 4).gameObject;

		// Row 4 is found by the name given in the loop and becomes the silo row; its Text
		// references stay in fields for setSilloTexts.
		Text silloTitle = getTitleText(newSilloItem);
		silloTitle.text = LanguageActivity.getString("storage_silos");
		silloAmountText = getAmountText(newSilloItem);
		silloLevelText = getLevelText(newSilloItem);
		silloExplanationText = getExplanationText(newSilloItem);
		silloButton = getButton(newSilloItem);
		silloButtonText = getButtonText(newSilloItem);
		// The listener goes on a freshly instantiated button, so a rebuild does not add it twice
		// to the same button.
		silloButton.onClick.AddListener(() => onUpgradeSillo());

		// Row 5 becomes the house row in the same way, feeding the fields setHouseTexts uses.
		GameObject newHouseItem = transform.Find("special_building" + 5).gameObject;

		Text houseTitle = getTitleText(newHouseItem);
		houseTitle.text = LanguageActivity.getString("house");
		houseAmountText = getAmountText(newHouseItem);
		houseLevelText = getLevelText(newHouseItem);
		houseExplanationText = getExplanationText(newHouseItem);
		houseButton = getButton(newHouseItem);
		houseButtonText = getButtonText(newHouseItem);
		houseButton.onClick.AddListener(() => onUpgradeHouse());

		// Texts are written only after both special rows are cached, since setSilloTexts and
		// setHouseTexts use those fields.
		setData();
	}

	public void setData()
	{
		setSilloTexts();

		for (int i = 0; i < 4; i++)
		{
			GameObject item = transform.Find("special_building" + i).gameObject;

			setUpgradeCentreRowData(item, i);
		}

		setHouseTexts();
	}

	void setUpgradeCentreRowData(GameObject item, int i)
	{
		// LevelText
		Text levelText = getLevelText(item);
		levelText.text = LanguageActivity.getString("upgrade_level");

		// ExplanationText
		Text explanationText = getExplanationText(item);
		// Level 0 means the centre is not placed yet, 1 and 2 are partial levels, and 3 or more
		// counts as fully upgraded in the texts below.
		int upgradeIndex = MainActivity.upgradeCentres[i].upgradeIndex;

		// AmountText
		Text amountText = getAmountText(item);

		// Title
		Text title = getTitleText(item);
		title.text = MainActivity.UppercaseFirst(EntityActivity.entitiesNames[i]) + " " + LanguageActivity.getString("upgrade_center");

		// Before placement the amount shows "-" instead of 0.
		if (upgradeIndex != 0) {
			amountText.text = MainActivity.upgradeCentres[i].upgradeIndex.ToString();
		} else {
			amountText.text = "-";
		}

		// Level 1 or 2 names how many entities are available, using upgradeCentres[i].amount;
		// level 0 asks to place the centre; higher levels use the all-available string for kind i.
		if (upgradeIndex <= 2 && upgradeIndex != 0) {
			explanationText.text = LanguageActivity.getString("first") + " " +
				MainActivity.upgradeCentres[i].amount + " " +
				EntityActivity.entitiesNames[i].ToLower() + " " +
				LanguageActivity.getString("available") + ".";
		} else if (upgradeIndex == 0) {
			explanationText.text = LanguageActivity.getString("place_a") + " " +
				EntityActivity.entitiesNames[i].ToLower() + " " +
				LanguageActivity.getString("upgrade_center");
		} else {
			// Any i outside 0 to 3 leaves the explanation empty.
			string subString = string.Empty;
			if (i == 0)
				subString = LanguageActivity.getString("all_crops_available");
			else if (i == 1)
				subString = LanguageActivity.getString("all_bushes_available");
			else if (i == 2)
				subString = LanguageActivity.getString("all_trees_available");
			else if (i == 3)
				subString = LanguageActivity.getString("all_animals_available");

			explanationText.text = subString;
		}

		// ButtonText
		Text buttonText = getButtonText(item);

		// Same split as above: a placing cost at level 0, an upgrade cost at levels 1 and 2, and
		// no cost from level 3 on.
		if (upgradeIndex < 3 && upgradeIndex != 0) {
			buttonText.text = LanguageActivity.getString("to_upgrade") + " ($" +
				MainActivity.upgradeCentres[i].cost.ToString() + ")";
		} else if (upgradeIndex == 0) {
			buttonText.text = LanguageActivity.getString("to_place") + " ($" +
				MainActivity.upgradeCentres[i].cost.ToString() + ")";
		} else {
			buttonText.text = LanguageActivity.getString("fully_upgraded") + "!";
		}

		// This re-checks all four centre buttons, so the loop in setData runs those checks four
		// times over.
		checkUpgradeCentreButtons();
	}

	public void setSilloTexts()
	{
		// The shown count is one more than the index, so index 0 displays 1 silo.
		silloAmountText.text = (MainActivity.silloIndex + 1).ToString();
		silloLevelText.text = LanguageActivity.getString("number_of") + " sillo's";
		silloExplanationText.text = 
			LanguageActivity.getString("maximum_offline_time") + ": " +
			OfflineActivity.maxOfflineTime + " " +
			LanguageActivity.getString("hours");

		// The text treats index 2 as the last silo level.
		if (MainActivity.silloIndex < 2) {
			silloButtonText.text = LanguageActivity.getString("buy_new_x") + " " +
				LanguageActivity.getString("storage_silo").ToLower() + " ($" +
				MainActivity.upgradeSilloCost.ToString() + ")";
		} else {
			silloButtonText.text = LanguageActivity.getString("fully_upgraded") + "!";
		}

		checkSilloButton();
	}

	public void setHouseTexts()
	{
		houseAmountText.text = (MainActivity.houseIndex + 1).ToString();
		houseLevelText.text = LanguageActivity.getString("upgrade_level");
		houseExplanationText.text = LanguageActivity.getString("upgrading_your_house_will_not_impact_any_profits.");

		if (MainActivity.houseIndex < 2) {
			houseButtonText.text = LanguageActivity.getString("buy_new_x") + " " +
				LanguageActivity.getString("house").ToLower() + " ($" +
				MainActivity.upgradeHouseCost.ToString() + ")";
		} else {
			houseButtonText.text = LanguageActivity.getString("fully_upgraded") + "!";
		}

		checkHouseButton();
	}

	public void checkSilloButton()
	{
		// Passes the cost together with the current index and 2, the same last level the silo
		// texts use.
		UIActivity.checkButton(silloButton.gameObject, MainActivity.upgradeSilloCost, MainActivity.silloIndex, 2);
	}

	public void checkHouseButton()
	{
		UIActivity.checkButton(houseButton.gameObject, MainActivity.upgradeHouseCost, MainActivity.houseIndex, 2);
	}

	public void checkUpgradeCentreButtons()
	{
		for (int i = 0; i < 4; i++)
		{
			// The limit 3 is the level at which a centre's texts switch to fully upgraded.
			UIActivity.checkButton(UpgradeCentreButtons[i], MainActivity.upgradeCentres[i].cost, MainActivity.upgradeCentres[i].upgradeIndex, 3);
		}
	}

	public void onUpgradeUpgradeCentre(GameObject item)
	{
		// The row index recovered from ListItem selects the centre in MainActivity.upgradeCentres.
		int i = item.GetComponent<ListItem>().index;
		UpgradeCentre upgradeCentre = MainActivity.upgradeCentres[i];

		// Both the level limit and enough money are required; otherwise the disabled sound plays
		// and the clicked button shakes.
		if (upgradeCentre.upgradeIndex < 3 && MainActivity.money.isGreaterOrEqualTo(upgradeCentre.cost))
		{
			// Sound
			UIActivity.Instance.playClickSound();

			// Scale
			StartCoroutine(UIActivity.scaleButton(EventSystem.current.currentSelectedGameObject));

			// Subtract money
			MainActivity.Instance.subtractMoney(upgradeCentre.cost);

			// Upgrade
			upgradeCentre.upgradeIndex += 1;

			// Set amount and cost
			MainActivity.setUpgradeCentreAmount(i);
			// Amount and cost are recomputed only after upgradeIndex is raised, so the row
			// refreshed below shows the new level.
			MainActivity.setUpgradeCentreCost(i);

			// Set GameObject
			MainActivity.Instance.setUpgradeCentreObject(i);

			// Row data
			setUpgradeCentreRowData(transform.Find("special_building" + i).gameObject, i);
			// Particles start at the world position of this centre's scene object.
			StartCoroutine(MainActivity.Instance.setParticler(MainActivity.Instance.upgradeCentresGameObjects[i].gameObject.transform.position));

			// Animation
			Text amountText = getAmountText(item);
			StartCoroutine(UIActivity.scaleButton(amountText.gameObject));

			// The centre's amount caps how many rows UpgradeList shows, so that list is rebuilt
			// whenever it exists.
			if (UpgradeList.Instance != null)
			{
				UpgradeList.Instance.setItems(false);
			}
		}
		else
		{
			UIActivity.Instance.playDisabledClickSound();

			StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
		}
	}

	public void onUpgradeSillo()
	{
		// The limit sillos.Length - 1 keeps the raised index inside the sillos array used just
		// below.
		if (MainActivity.silloIndex < MainActivity.Instance.sillos.Length - 1 && MainActivity.money.isGreaterOrEqualTo(MainActivity.upgradeSilloCost))
		{
			// Sound
			UIActivity.Instance.playClickSound();

			// Scale
			StartCoroutine(UIActivity.scaleButton(EventSystem.current.currentSelectedGameObject));

			// Subtract money
			MainActivity.Instance.subtractMoney(MainActivity.upgradeSilloCost);

			// Upgrade
			MainActivity.silloIndex += 1;
			// The next cost is computed after the increment.
			MainActivity.setSilloCost();

			// Set active sillo
			GameObject newSillo = MainActivity.Instance.sillos[MainActivity.silloIndex];
			// The newly reached silo object is switched on in the scene.
			newSillo.SetActive(true);
			StartCoroutine(MainActivity.Instance.setParticler(newSillo.transform.position));

			// Set max offline time
			MainActivity.setMaxOfflineTime();

			// Set texts
			setSilloTexts();

			// Achievement
			GooglePlayServicesActivity.unlockSilloAchievement();
		}
		else
		{
			UIActivity.Instance.playDisabledClickSound();
			StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
		}
	}

	public void onUpgradeHouse()
	{
		// The house accepts indexes up to 2, matching setHouseTexts and checkHouseButton.
		if (MainActivity.houseIndex < 2 && MainActivity.money.isGreaterOrEqualTo(MainActivity.upgradeHouseCost))
		{
			// Sound
			UIActivity.Instance.playClickSound();

			// Scale
			StartCoroutine(UIActivity.scaleButton(EventSystem.current.currentSelectedGameObject));

			// Subtract money
			MainActivity.Instance.subtractMoney(MainActivity.upgradeHouseCost);

			// Upgrade
			MainActivity.houseIndex += 1;
			MainActivity.setHouseCost();

			// The particle position is read from the current house before setHouseGameObject
			// updates the house object.
			StartCoroutine(MainActivity.Instance.setParticler(MainActivity.Instance.house.transform.position));

			MainActivity.Instance.setHouseGameObject();
			setHouseTexts();
		}
		else
		{
			UIActivity.Instance.playDisabledClickSound();
			StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
		}
	}

	/// <summary>
	/// These lookups expect the row prefab to have children named Title, AmountText, LevelText,
	/// ExplanationText and Button, the last with a Text child; if one is missing, Find returns null
	/// and the GetComponent call throws.
	/// </summary>
	private Text getTitleText(GameObject gameObject)
	{
		return gameObject.transform.Find("Title").GetComponent<Text>();
	}

	private Text getAmountText(GameObject gameObject)
	{
		return gameObject.transform.Find("AmountText").GetComponent<Text>();
	}

	private Text getLevelText(GameObject gameObject)
	{
		return gameObject.transform.Find("LevelText").GetComponent<Text>();
	}

	private Text getExplanationText(GameObject gameObject)
	{
		return gameObject.transform.Find("ExplanationText").GetComponent<Text>();
	}

	private Text getButtonText(GameObject gameObject)
	{
		return gameObject.transform.Find("Button").Find("Text").GetComponent<Text>();
	}

	private Button getButton(GameObject gameObject)
	{
		return gameObject.transform.Find("Button").GetComponent<Button>();
	}
}
