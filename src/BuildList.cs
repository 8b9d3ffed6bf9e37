/*
 * Fills a vertical scroll list with one row per entity of the kind picked by entityOrder, and
 * turns a row's button press into the start of placing that entity. setItems clears the old rows,
 * sizes the container from row height, count and spacing, then creates and positions each row from
 * itemPrefab. After that, setData rewrites the page title and every row's texts. Rows are named
 * "entity" + index so checkAllButtons and setRowData can find them again; checkAllButtons runs one
 * frame after a rebuild through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BuildList : MonoBehaviour
{

	/// <summary>
	/// Indexed by entityOrder; setItems restores the container's vertical scroll offset from it
	/// after every rebuild, so entityOrder must stay below 5.
	/// </summary>
	public static float[] scrollablePositionY = new float[5];

	/// <summary>
	/// Selects which entity list, row count and page title this instance shows, and is compared in
	/// onBuildItem to pick the matching entity array.
	/// </summary>
	public int entityOrder;
	public GameObject itemPrefab;

	public GameObject notAvailableTextPrefab;

	private int itemCount;
	public static BuildList Instance;

	private List<Entity> list;

	private float timeIndex;

	private RectTransform rowRectTransform;
	/// <summary>
	/// Static and assigned in Awake, so it holds the container of whichever BuildList ran Awake
	/// last.
	/// </summary>
	public static RectTransform containerRectTransform;
	private float height;

	// Spacing: Percentage of distance
	private float spacing = 1.15f;
	/// <summary>
	/// Not assigned in this class, so they keep 0 and add nothing to the height and row positions
	/// below.
	/// </summary>
	private float beginOffset, endOffset;

	public Text title;
	 

	public void Awake()
	{
		// Awake caches the prefab row height before Start calls setItems, which needs it for
		// layout.
		rowRectTransform = itemPrefab.GetComponent<RectTransform>();
		containerRectTransform = GetComponent<RectTransform>();
		height = rowRectTransform.rect.height;
		Instance = this;
	}

	void Start()
	{
		setItems();
	}

	public void checkAllButtons()
	{
		for (int i = 0; i < itemCount; i++)
		{
			// Depends on the "entity" + i names given in setItems; a missing row makes .gameObject
			// throw.
			GameObject item = transform.Find("entity" + i).gameObject;
		
			UIActivity.checkButton(item.transform.Find("Button").gameObject, list[i].farmCost);
		}
	}

	/// <summary>
	/// Waits one frame so the check runs after Destroy, which is deferred to the end of the frame,
	/// has removed the previous rows.
	/// </summary>
	IEnumerator checkAllButtonsWait()
	{
		yield return null;
		checkAllButtons();
	}

	public void setItems()
	{
		foreach (Transform child in gameObject.transform)
		{
			Destroy(child.gameObject);
		}

		// itemCount comes from a separate call and bounds every loop that indexes list, so it must
		// not exceed list.Count.
		list = EntityActivity.getEntityList(entityOrder);
		itemCount = EntityActivity.getEntityIndex(entityOrder);

		// Example: row height 100, 4 entities, spacing 1.15 and zero offsets give a content height
		// of 460.
		float height = this.height * itemCount * spacing + beginOffset + endOffset;
		// Sets the container's vertical offsets to span height units downward from the top offset
		// of 0.
		containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -height);
		containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, 0);

		// Removes the "nothing available" label left under the parent by an earlier empty build.
		if (transform.parent.Find("Text") != null)
		{
			Destroy(transform.parent.Find("Text").gameObject);
		}

		for (int i = 0; i < itemCount; i++)
		{
			GameObject newItem = Instantiate(itemPrefab);

			// newItem is declared inside the loop, so each listener captures its own row rather
			// than the last one.
			newItem.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => { onBuildItem(newItem, entityOrder); });

			newItem.name = "entity" + i;
			newItem.transform.SetParent(gameObject.transform, false);
			// onBuildItem reads this index back to pick the entity for the clicked row.
			newItem.GetComponent<ListItem>().index = i;

			Text nameText = newItem.transform.Find("Name").GetComponent<Text>();
			Text profitText = newItem.transform.Find("Profit").GetComponent<Text>();
			Text costText = newItem.transform.Find("Button").transform.Find("Text").GetComponent<Text>();

			nameText.text = LanguageActivity.getString(LanguageActivity.getXMLString(list[i].name));
			setProfitText(profitText, list[i].profit);
			setButtonText(costText, list[i].farmCost);
			setIndexText(newItem.transform.Find("Image").transform.Find("IndexText").GetComponent<Text>(), list[i]);

			RectTransform rect = newItem.GetComponent<RectTransform>();

			float posX = 0f;
			// Centers the rows around the container's middle, height × spacing apart. Example:
			// height 100, 3 rows, spacing 1.15, zero offsets: row 0 at 115, row 1 at 0, row 2 at
			// −115.
			float posY = ((-(this.height) * i) + (itemCount - 1) * (this.height / 2)) * spacing - beginOffset / 2f;
			rect.anchoredPosition = new Vector2(posX, posY);
		}

		setData();

		// With no rows, a label named "Text" is placed under the parent; the next rebuild finds
		// and destroys it by that name.
		if (itemCount == 0)
		{
			GameObject notAvailableText = Instantiate(notAvailableTextPrefab, transform.parent);
			notAvailableText.name = "Text";
			notAvailableText.GetComponent<Text>().text = MainActivity.UppercaseFirst(LanguageActivity.getString("nothing_available"));
		}

		// Coroutines cannot start on an inactive object, so the delayed button check is started
		// only while the panel's grandparent is active.
		if (transform.parent.parent.gameObject.activeInHierarchy)
		{
			StartCoroutine(checkAllButtonsWait());
		}

		containerRectTransform.anchoredPosition = new Vector2(0, scrollablePositionY[entityOrder]);
	
	}

	public void setData()
	{
		setBuildTitle(entityOrder);

		for (int i = 0; i < itemCount; i++)
		{
			setRowData(i);
		}
	}

	public void setRowData(int i)
	{
		GameObject item = transform.Find("entity" + i).gameObject;

		Text nameText = item.transform.Find("Name").GetComponent<Text>();
		Text profitText = item.transform.Find("Profit").GetComponent<Text>();
		Text costText = item.transform.Find("Button").transform.Find("Text").GetComponent<Text>();

		nameText.text = LanguageActivity.getString(LanguageActivity.getXMLString(list[i].name));
		setProfitText(profitText, list[i].profit);
		setButtonText(costText, list[i].farmCost);
		setIndexText(item.transform.Find("Image").transform.Find("IndexText").GetComponent<Text>(), list[i]);
	}

	private void setProfitText(Text text, Number profit)
	{
		text.text = LanguageActivity.getString("profit") + " / s: $" + profit.ToString();
	}

	private void setButtonText(Text text, Number cost)
	{
		text.text = LanguageActivity.getString("to_place") + " ($" + cost.ToString() + ")";
	}

	/// <summary>
	/// Shows the farm count for the entity's concrete type; any type not in the chain shows 0.
	/// </summary>
	private void setIndexText(Text text, Entity entity)
	{

		int index = 0;

		if (entity is Crop)
		{
			index = ((Crop) entity).getCropFarmAmount();
		}
		else if (entity is Bush)
		{
			index = ((Bush) entity).getBushFarmAmount();
		}
		else if (entity is Tree)
		{
			index = ((Tree) entity).getTreeFarmAmount();
		}
		else if (entity is Animal)
		{
			index = ((Animal) entity).getAnimalFarmAmount();
		}

		text.text = index.ToString();
	}

	/// <summary>
	/// Proceeds only during the tutorial or when no button is scaling. If entityOrder matches none
	/// of the four types, selectingEntity keeps its previous value and the money check below uses
	/// that value.
	/// </summary>
	private void onBuildItem(GameObject item, int entityOrder)
	{
		if (TutorialActivity.shouldTutorial || !UIActivity.scalingButton)
		{
			if (entityOrder == Crop.getEntityOrder())
			{
				MainActivity.selectingEntity = EntityActivity.crops[item.GetComponent<ListItem>().index];
			}
			else if (entityOrder == Tree.getEntityOrder())
			{
				MainActivity.selectingEntity = EntityActivity.trees[item.GetComponent<ListItem>().index];
			}
			else if (entityOrder == Bush.getEntityOrder())
			{
				MainActivity.selectingEntity = EntityActivity.bushes[item.GetComponent<ListItem>().index];
			}
			else if (entityOrder == Animal.getEntityOrder())
			{
				MainActivity.selectingEntity = EntityActivity.animals[item.GetComponent<ListItem>().index];
			}

			if (MainActivity.money.isGreaterOrEqualTo(MainActivity.selectingEntity.farmCost))
			{
				MainActivity.Instance.showDialogsBuilding();
				UIActivity.buildingFarm = true;
				UIActivity.viewingMainMenu = false;
				// This is for changing the arrow object
				LevelManager.Instance.startSelectingPositionEntity();
				TranslateActivity.translateConfirmPosition('e');
			}
			else
			{
				UIActivity.Instance.playDisabledClickSound();
				// Shakes whichever button the EventSystem reports as selected, which is the one
				// just clicked.
				StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
			}
		}
	}




	private void setBuildTitle(int index)
	{
		// Uses entitiesNames[index] as stored, without passing it through LanguageActivity.
		UIActivity.Instance.buildPageTitle.text = LanguageActivity.getString("to_build") + " - " + EntityActivity.entitiesNames[index];
	}

}
