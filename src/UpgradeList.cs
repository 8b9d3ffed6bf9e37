/*
 * Builds the vertical upgrade list for the entity kind chosen by the static entityOrder: one row
 * per unlocked entity, capped by that kind's upgrade centre amount, followed by a final buy item.
 * setItems destroys and recreates all rows, sizes the container, restores the saved scroll offset
 * and checks the button states one frame later. onUpgradeCropItem raises one entity's upgrade
 * level and rewrites its row in place. onBuyCrop buys the next entity, opens the new entity dialog
 * and rebuilds both this list and BuildList. currentEntityOrder and shareButtonIndex carry the
 * last purchase over to onShareNewCropButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UpgradeList : MonoBehaviour
{
	/// <summary>
	/// Selects which entity list, buy cost and upgrade centre every method here works on.
	/// </summary>
	public static int entityOrder;

	public GameObject itemPrefab;
	public GameObject lastItemPrefab;
	/// <summary>
	/// Saved scroll offsets, one per entity kind, restored by setItems.
	/// </summary>
	public static float[] scrollablePositionY = new float[5];

	int itemCount;
	Number buyCost = Number.convertToNumber(0);
	/// <summary>
	/// Rows are spaced 1.14 row heights apart, and the first row starts beginOffset below the top.
	/// </summary>
	float spacing = 1.14f;
	float beginOffset = 10;
	public static int shareButtonIndex = 0;

	public static UpgradeList Instance;

	float timeIndex;

	List<Entity> list;

	RectTransform rowRectTransform;
	public static RectTransform containerRectTransform;

	float height;

	float endOffset;

	/// <summary>
	/// Set by setItems when the row count was cut to the upgrade centre amount, and read by
	/// fillLastItemData.
	/// </summary>
	bool maxByUpgradeCentre;

	/// <summary>
	/// Remembers the kind of the last purchase so the share text can name it.
	/// </summary>
	private static int currentEntityOrder;

	// Use this for initialization
	public void Awake()
	{
		// The RectTransform of the prefab
		rowRectTransform = itemPrefab.GetComponent<RectTransform>();

		// The RectTransform of the container
		containerRectTransform = GetComponent<RectTransform>();

		// Height of the prefab
		height = rowRectTransform.rect.height;

		Instance = this;
	}

	void Start()
	{
		// Start builds the list after Awake has measured the row height.
		setItems(false);
	}

	public void checkAllButtons()
	{
		for (int i = 0; i < itemCount; i++)
		{
			GameObject item = transform.Find("entity" + i).gameObject;
			// Row i was built from list[i], so the same index gives that row's upgrade cost.
			UIActivity.checkButton(item.transform.Find("Button").gameObject, list[i].upgradeCost);
		}

		GameObject buyItem = transform.Find("BuyNewEntity").gameObject;
		// The buy item is checked with its cost, the current row count and 20, the same count
		// onBuyCrop compares against.
		UIActivity.checkButton(buyItem, buyCost, itemCount, 20);
	}

	IEnumerator checkAllButtonsWait()
	{
		// Destroy only takes effect at the end of the frame, so waiting one frame lets the name
		// lookups in checkAllButtons find the new rows and not the ones just removed.
		yield return null;

		checkAllButtons();
	}

	// Crops
	public void setItems(bool viewBottom)
	{
		// Destroys every item in the list
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}

		list = EntityActivity.getEntityList(entityOrder);
		buyCost = EntityActivity.getEntityBuyCost(entityOrder);
		// The row count starts as the number of entities of this kind unlocked so far.
		itemCount = EntityActivity.getEntityIndex(entityOrder);

		// The upgrade centre amount caps the count: 5 unlocked with amount 3 gives 3 rows, and
		// reaching the amount exactly also sets maxByUpgradeCentre.
		if (itemCount >= MainActivity.upgradeCentres[entityOrder].amount) {
			itemCount = MainActivity.upgradeCentres[entityOrder].amount;
			maxByUpgradeCentre = true;
		} else {
			maxByUpgradeCentre = false;
		}

		// With row height 100, 3 rows and a 150-high last item: (300 + 150) × 1.14 + 10 = 523,
		// plus endOffset.
		float scrollableHeight = (height * itemCount + lastItemPrefab.GetComponent<RectTransform>().rect.height) * spacing + beginOffset + endOffset;

		// Sets width and height of the container
		containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -scrollableHeight);
		// The container top stays at its anchor and the bottom moves down by the full scrollable
		// height.
		containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, 0);

		for (int i = 0; i < itemCount; i++)
		{
			GameObject newItem = Instantiate(itemPrefab);
			newItem.name = "entity" + i;
			newItem.transform.SetParent(transform, false);

			// Adds index
			newItem.GetComponent<ListItem>().index = i;

			Text nameText = newItem.transform.Find("Name").GetComponent<Text>();
			Text iconText = newItem.transform.Find("Text").GetComponent<Text>();
			Text buyText = newItem.transform.Find("Button").transform.Find("Text").GetComponent<Text>();
			Text upgradeIndexText = newItem.transform.Find("Image").Find("UpgradeIndexText").GetComponent<Text>();

			nameText.text = LanguageActivity.getString(LanguageActivity.getXMLString(list[i].name));

			MainActivity.setUpgradeListTexts(list[i], iconText, upgradeIndexText, buyText);

			// Buy button
			newItem.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => {
				// The static entityOrder is read when the click happens, not when the row is
				// built.
				onUpgradeCropItem(newItem, entityOrder);
			});

			// Sets all the anchors of RectTransform along the X-axis and Y-axis.
			RectTransform rectTransform = newItem.GetComponent<RectTransform>();
			// Anchoring at top centre makes anchoredPosition measure down from the container's top
			// edge.
			rectTransform.anchorMin = new Vector2(0.5f, 1f);
			rectTransform.anchorMax = new Vector2(0.5f, 1f);

			// Sets position
			float y = i * -height * spacing - beginOffset;
			// With height 100 and i = 2 the row sits at -2 × 100 × 1.14 - 10 = -238.
			rectTransform.anchoredPosition = new Vector2(0, y);
		}

		GameObject lastItem = Instantiate(lastItemPrefab);
		lastItem.name = "BuyNewEntity";
		lastItem.transform.SetParent(gameObject.transform, false);

		Text text = lastItem.transform.Find("Text").GetComponent<Text>();
		fillLastItemData(text);

		RectTransform lastRectTransform = lastItem.GetComponent<RectTransform>();
		lastRectTransform.anchorMin = new Vector2(0.5f, 1f);
		lastRectTransform.anchorMax = new Vector2(0.5f, 1f);

		// With scrollable height 523, a last item 150 high and endOffset 0: -523 + 150 + 0 + 20 =
		// -353; the top pivot then puts the item's top edge there.
		float lastY = -scrollableHeight + lastRectTransform.rect.height + endOffset + 20;
		lastRectTransform.pivot = new Vector2(0.5f, 1f);
		lastRectTransform.anchoredPosition = new Vector2(0, lastY);

		// Buy button
		lastItem.GetComponent<Button>().onClick.AddListener(() => {
			onBuyCrop(entityOrder);
		});

		// Coroutines cannot start on an inactive object, so the delayed check runs only while the
		// grandparent is active in the hierarchy.
		if (transform.parent.parent.gameObject.activeInHierarchy) {
			StartCoroutine(checkAllButtonsWait());
		}

		// Set y pos
		containerRectTransform.anchoredPosition = new Vector2(0, scrollablePositionY[entityOrder]);
		// 1560 / 2 is integer division giving 780; a height of 1000 scrolls to 220, and heights of
		// 780 or less keep the saved offset.
		if (viewBottom && scrollableHeight > 1560 / 2) {
			containerRectTransform.anchoredPosition = new Vector2(0, scrollableHeight - 1560 / 2);
		}

		setData();
	}

	private void setData()
	{
		setUpgradeTitle(entityOrder);
	}

	private void fillLastItemData(Text text)
	{
		// More entities remain to buy while the unlocked count is below the list length; otherwise
		// the item reads fully upgraded.
		if (EntityActivity.getEntityIndex(entityOrder) < EntityActivity.getListCount(entityOrder))
		{
			text.text = LanguageActivity.getString("buy_new_x") + " " +
				EntityActivity.entitiesNamesSingle[entityOrder].ToLower() + " ($" +
				EntityActivity.getEntityBuyCost(entityOrder) + ")";

			// When the count was capped, the buy text is replaced: a placed centre gets the
			// improve message, an unplaced one the place message.
			if (maxByUpgradeCentre && MainActivity.upgradeCentres[entityOrder].upgradeIndex != 0) {
				text.text = LanguageActivity.getString("improve_[xxxx]_to_unlock_new_[zzzz]")
					.Replace("[XXXX]", EntityActivity.entitiesNames[entityOrder].ToLower() + " "
									  + LanguageActivity.getString("upgrade_center"))
					.Replace("[ZZZZ]", EntityActivity.entitiesNames[entityOrder].ToLower()) + "!";
			} else if (maxByUpgradeCentre) {
				text.text = LanguageActivity.getString("place_a") + " "
					+ EntityActivity.entitiesNames[entityOrder].ToLower() + " "
					+ LanguageActivity.getString("upgrade_center") + "!";
			}
		}
		else
		{
			text.text = LanguageActivity.getString("fully_upgraded") + "!";
		}
	}

	public void onUpgradeCropItem(GameObject item, int entityOrder)
	{
		Entity entity = null;

		// The clicked row's ListItem index picks the entity from the list whose kind matches
		// entityOrder.
		if (entityOrder == Crop.getEntityOrder()) {
			entity = EntityActivity.crops[item.GetComponent<ListItem>().index];
		} else if (entityOrder == Tree.getEntityOrder()) {
			entity = EntityActivity.trees[item.GetComponent<ListItem>().index];
		} else if (entityOrder == Bush.getEntityOrder()) {
			entity = EntityActivity.bushes[item.GetComponent<ListItem>().index];
		} else if (entityOrder == Animal.getEntityOrder()) {
			entity = EntityActivity.animals[item.GetComponent<ListItem>().index];
		}

		// Clicks are ignored while UIActivity.scalingButton is set.
		if (!UIActivity.scalingButton)
		{
			if (MainActivity.money.isGreaterOrEqualTo(entity.upgradeCost))
			{
				// Sound
				UIActivity.Instance.playClickSound();

				// Scale
				StartCoroutine(UIActivity.scaleButton(EventSystem.current.currentSelectedGameObject));

				// Subtract money
				MainActivity.Instance.subtractMoney(entity.upgradeCost);

				// Upgrade
				entity.upgradeIndex += 1;

				// Set profit
				MainActivity.Instance.setCropProfit(entity);

				// Set texts
				Text iconText = item.transform.Find("Text").GetComponent<Text>();
				Text upgradeIndexText = item.transform.Find("Image").Find("UpgradeIndexText").GetComponent<Text>();
				Text buyText = item.transform.Find("Button").transform.Find("Text").GetComponent<Text>();

				MainActivity.setUpgradeListTexts(entity, iconText, upgradeIndexText, buyText);

				// Money has dropped, so every button's state is checked again, not only this
				// row's.
				Instance.checkAllButtons();
			}
			else
			{
				UIActivity.Instance.playDisabledClickSound();
				StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
			}
		}
	}

	public void onBuyCrop(int entityOrder)
	{
		if (!UIActivity.scalingButton) {
			// INITIALIZATION
			shareButtonIndex = 0;
			// A purchase resets shareButtonIndex to 0 and records its kind for
			// onShareNewCropButton.
			currentEntityOrder = entityOrder;

			// Buying needs an entity left in the list, room under the upgrade centre amount,
			// enough money and the new entity dialog not already open.
			if (EntityActivity.getEntityIndex(entityOrder) < EntityActivity.getListCount(entityOrder)
				&& EntityActivity.getEntityIndex(entityOrder) < MainActivity.upgradeCentres[entityOrder].amount
				&& MainActivity.money.isGreaterOrEqualTo(EntityActivity.getEntityBuyCost(entityOrder))
				&& !UIActivity.Instance.newCropDialog.activeSelf) {
				UIActivity.Instance.playSwipeSound();

				// Subtract money
				MainActivity.Instance.subtractMoney(EntityActivity.getEntityBuyCost(entityOrder));

				// Increment entity
				EntityActivity.incrementEntityIndex(entityOrder);

				// Set buy cost
				EntityActivity.setEntityBuyCost(entityOrder);

				// Display new crop dialog
				StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.newCropDialog, UIActivity.newCropMenuShowed, UIActivity.mainMenuSpeed, true));
				UIActivity.Instance.enableBlur();

				// After the increment the new entity sits at index minus one; for example the
				// index goes from 4 to 5 and list[4] is named.
				UIActivity.Instance.newCropDialog.transform.Find("Text").GetComponent<Text>().text = LanguageActivity.getString(LanguageActivity.getXMLString(EntityActivity.getEntityList(entityOrder)[EntityActivity.getEntityIndex(entityOrder) - 1].name));

				string title = string.Empty;
				// Kinds 0 to 3 choose the title string; any other value leaves it empty.
				if (entityOrder == 0) {
					title = LanguageActivity.getString("new_crop");
				} else if (entityOrder == 1) {
					title = LanguageActivity.getString("new_bush");
				} else if (entityOrder == 2) {
					title = LanguageActivity.getString("new_tree");
				} else if (entityOrder == 3) {
					title = LanguageActivity.getString("new_animal");
				}

				UIActivity.Instance.newCropDialogTitle.text = MainActivity.UppercaseFirst(title);

				// Set
				Instance.setItems(true);
				// BuildList is refreshed only when an instance exists.
				if (BuildList.Instance != null)
				{
					BuildList.Instance.setItems();
				}
			} else {
				UIActivity.Instance.playDisabledClickSound();
				StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));

				// When the purchase was blocked by the upgrade centre limit and the count is not
				// 20, menuButtons[3] is shaken and scaled as well.
				if (EntityActivity.getEntityIndex(entityOrder) == MainActivity.upgradeCentres[entityOrder].amount && EntityActivity.getEntityIndex(entityOrder) != 20) {
					StartCoroutine(UIActivity.shakeButton(UIActivity.Instance.menuButtons[3], 20));
					StartCoroutine(UIActivity.scaleButton(UIActivity.Instance.menuButtons[3]));
				}
			}
		}
	}
	
	private void setRowData(int i)
	{
		GameObject item = transform.Find("crop" + i).gameObject;

		Text nameText = item.transform.Find("Name").GetComponent<Text>();
		Text iconText = item.transform.Find("Text").GetComponent<Text>();
		Text buyText = item.transform.Find("Button").transform.Find("Text").GetComponent<Text>();
		Text upgradeIndexText = item.transform.Find("Image").Find("UpgradeIndexText").GetComponent<Text>();

		nameText.text = list[i].name;

		MainActivity.setUpgradeListTexts(list[i], iconText, upgradeIndexText, buyText);
	}

	private void setUpgradeTitle(int index)
	{
		// The page title joins the upgrade label with the plural name of kind index.
		UIActivity.Instance.upgradePageTitle.text = LanguageActivity.getString("to_upgrade") + " - " + EntityActivity.entitiesNames[index];
	}

	public void onShareNewCropButton()
	{
		// Index 0 shares text about the entity just unlocked, using its English name in any
		// language; any other value shares the decoration text.
		if (shareButtonIndex == 0) {
			UIActivity.shareText("Just unlocked a new " + EntityActivity.entitiesNamesSingleEnglish[currentEntityOrder],
				"Just unlocked a new " + EntityActivity.entitiesNamesSingleEnglish[currentEntityOrder] + "!" +
								 "\nPlay Idle Farm Tycoon yourself here: " + UIActivity.getAppLink());
		} else {
			UIActivity.shareText("Just unlocked a new decoration",
				"Just unlocked a new decoration!\nPlay Idle Farm Tycoon yourself here: " + UIActivity.getAppLink());
		}
		
	}
}
