/*
 * Builds the decoration list: one row for each decoration unlocked so far, with the count taken
 * from MainActivity.decorIndex, plus a final "BuyNewDecor" row that unlocks the next one. setItems
 * clears the old rows, sizes the container for all rows plus the last row, and places the rows. It
 * then puts the buy row at the bottom and wires it to onBuyDecor. A row's button stores its
 * decoration in MainActivity.selectingDecor and, if money covers the cost, enters position
 * selection. onBuyDecor spends buyDecorCost, advances decorIndex, rebuilds this list scrolled to
 * the bottom, shows the new-decoration dialog and refreshes the other lists when they exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DecorList : MonoBehaviour
{

	public GameObject itemPrefab;
	public GameObject lastItemPrefab;

	private int itemCount;
	/// <summary>
	/// onBuyDecor rebuilds the list through this reference.
	/// </summary>
	public static DecorList Instance;

	private float timeIndex;

	private RectTransform rowRectTransform;
	private RectTransform containerRectTransform;
	private float height;

	// Spacing: Percentage of distance
	private float spacing = 1.175f;
	private float beginOffset, endOffset;

	public void Awake()
	{
		rowRectTransform = itemPrefab.GetComponent<RectTransform>();
		containerRectTransform = GetComponent<RectTransform>();
		height = rowRectTransform.rect.height;
		Instance = this;
	}

	void Start()
	{
		setItems(false);
	}

	public void checkAllButtons()
	{
		for (int i = 0; i < itemCount; i++)
		{
			GameObject item = transform.Find("decor" + i).gameObject;
			UIActivity.checkButton(item.transform.Find("Button").gameObject, EntityActivity.decors[i].cost);
		}

		GameObject nextItempButton = transform.Find("BuyNewDecor").gameObject;
		// Passes the buy cost together with the unlock progress and total decoration count for the
		// buy row.
		UIActivity.checkButton(nextItempButton, MainActivity.buyDecorCost, MainActivity.decorIndex, EntityActivity.decors.Count);
	}

	IEnumerator checkAllButtonsWait()
	{
		yield return null;
		checkAllButtons();
	}

	public void setItems(bool viewBottom)
	{
		foreach (Transform child in gameObject.transform)
		{
			Destroy(child.gameObject);
		}

		// Unlocked rows index decors directly, so decorIndex must not exceed decors.Count;
		// onBuyDecor only increments it while it is below that count.
		itemCount = MainActivity.decorIndex;

		RectTransform lastRect = lastItemPrefab.GetComponent<RectTransform>();

		// Example: row height 100, 3 rows, last row 80, spacing 1.175: (300 + 80) × 1.175 = 446.5.
		float height = (this.height * itemCount + lastRect.rect.height) * spacing + beginOffset + endOffset;
		containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -height);
		containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, 0);
	
		for (int i = 0; i < itemCount; i++)
		{
			GameObject newItem = Instantiate(itemPrefab);

			Text nameText = newItem.transform.Find("Name").GetComponent<Text>();
			Text costText = newItem.transform.Find("Button").transform.Find("Text").GetComponent<Text>();

			// newItem is loop-local, so each listener captures its own row.
			newItem.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => { onBuildItemDecor(newItem); });

			nameText.text = LanguageActivity.getString(LanguageActivity.getXMLString(EntityActivity.decors[i].name));
			costText.text = LanguageActivity.getString("to_place") + " ($" + EntityActivity.decors[i].cost.ToString() + ")";

			newItem.name = "decor" + i;
			newItem.transform.SetParent(gameObject.transform, false);
			newItem.GetComponent<ListItem>().index = i;

			RectTransform rect = newItem.GetComponent<RectTransform>();

			float posX = 0f;
			// Same centering as a plain list but shifted up by half the last row to leave room for
			// it. Example with height 100, 3 rows, last row 80: y values 164.5, 47 and −70.5.
			float posY = ((-(this.height) * i) + (itemCount - 1) * (this.height / 2) + lastRect.rect.height / 2f) * spacing - beginOffset / 2f;
			rect.anchoredPosition = new Vector2(posX, posY);
		}

		// LAST ITEM HERE
		GameObject newLastItem = Instantiate(lastItemPrefab);
		newLastItem.name = "BuyNewDecor";
		newLastItem.transform.SetParent(gameObject.transform, false);

		Text text = newLastItem.transform.Find("Text").GetComponent<Text>();
		// When every decoration is unlocked the label switches to fully upgraded; onBuyDecor
		// refuses purchases under the same condition.
		if (MainActivity.decorIndex < EntityActivity.decors.Count)
		{
			text.text = LanguageActivity.getString("buy_new_decoration") + " ($" + MainActivity.buyDecorCost.ToString() + ")";
		}
		else
		{
			text.text = LanguageActivity.getString("fully_upgraded");
		}

		RectTransform lastItemRect = newLastItem.GetComponent<RectTransform>();

		// Division binds before multiplication, so only the half-height is scaled. Example:
		// content 446.5, last row 80: −223.25 + 47 + 0 + 5 = −171.25, just above the lower edge.
		float lastItemPosY = -height / 2f + lastRect.rect.height / 2f * spacing + endOffset/2f + 5f;
		lastItemRect.anchoredPosition = new Vector2(0f, lastItemPosY);
		newLastItem.GetComponent<Button>().onClick.AddListener(() => { onBuyDecor(); });

		if (transform.parent.parent.gameObject.activeInHierarchy)
		{
			StartCoroutine(checkAllButtonsWait());
		}

		// After a purchase, content taller than 780 is shifted up by the excess; a height of 1000
		// gives an anchored y of 220.
		if (viewBottom && (height > 780f))
		{
			containerRectTransform.anchoredPosition = new Vector2(0f, height - 780f);
		}
	}

	private void onBuildItemDecor(GameObject item)
	{
		if (!UIActivity.scalingButton)
		{
			// The row's ListItem index, set during setItems, selects the decoration.
			MainActivity.selectingDecor = EntityActivity.decors[item.GetComponent<ListItem>().index];
			// Runs before the money check, so the arrow is reset even when the player cannot
			// afford the decoration.
			MainActivity.Instance.resetArrowObject();

			if (MainActivity.money.isGreaterOrEqualTo(MainActivity.selectingDecor.cost))
			{
				MainActivity.Instance.showDialogsBuilding();
				LevelManager.Instance.startSelectingPositionDecor();
				TranslateActivity.translateConfirmPosition('d');
			}
			else
			{
				UIActivity.Instance.playDisabledClickSound();
				StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
			}
		}
	}

	public void onBuyDecor()
	{
		// The decorIndex check also keeps the decors lookup below within range.
		if ((MainActivity.decorIndex < EntityActivity.decors.Count) && MainActivity.money.isGreaterOrEqualTo(MainActivity.buyDecorCost))
		{
			UpgradeList.shareButtonIndex = 1;
			UIActivity.Instance.playSwipeSound();

			// Money is subtracted before Decor.setBuyCost changes buyDecorCost, and the list is
			// rebuilt only after decorIndex grows so the new row appears.
			MainActivity.Instance.subtractMoney(MainActivity.buyDecorCost);
			MainActivity.decorIndex++;
			Decor.setBuyCost();
			Instance.setItems(true);

			StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.newCropDialog, UIActivity.newCropMenuShowed, UIActivity.mainMenuSpeed, true));
			UIActivity.Instance.enableBlur(); //So that all elements can be clicked

			// Text
			Text newCropText = UIActivity.Instance.newCropDialog.transform.Find("Text").GetComponent<Text>();
			// decorIndex − 1 is the decoration just unlocked by the increment above.
			newCropText.text = LanguageActivity.getString(LanguageActivity.getXMLString(EntityActivity.decors[MainActivity.decorIndex - 1].name));

			// Text 2
			UIActivity.Instance.newCropDialogTitle.text = MainActivity.UppercaseFirst(LanguageActivity.getString("new_decoration"));

			// These lists may not exist yet, so each is refreshed only when its Instance is set.
			if (UpgradeList.Instance != null)
				UpgradeList.Instance.setItems(true);

			if (BuildList.Instance != null)
			{
				BuildList.Instance.setItems();
			}
		}
		else
		{
			UIActivity.Instance.playDisabledClickSound();
			StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
		}
	}
}
