/*
 * Lays out a horizontal row of unlocked locations, with the count taken from
 * MainActivity.locationIndex. Each item shows the location's localized name, its multiplier and
 * its sprite. setItems clears old items, widens the container, then places each item by setting
 * its offsets from the container's left edge.
 */
using UnityEngine;
using UnityEngine.UI;



public class LocationsList : MonoBehaviour
{

	public GameObject itemPrefab;

	private int itemCount;
	public static LocationsList Instance;

	private RectTransform rowRectTransform;
	private RectTransform containerRectTransform;
	private float width, height;

	public void Awake()
	{
		rowRectTransform = itemPrefab.GetComponent<RectTransform>();
		containerRectTransform = gameObject.GetComponent<RectTransform>();
		width = rowRectTransform.rect.width;
		height = rowRectTransform.rect.height;
		Instance = this;
	}

	void Start()
	{
		setItems();
	}

	public void setItems()
	{
		foreach (Transform child in gameObject.transform)
		{
			Destroy(child.gameObject);
		}

		itemCount = MainActivity.locationIndex;

		// Each item takes its width plus a 10% gap; 3 items of width 200 give 660.
		float width = this.width * itemCount * 1.1f;
		containerRectTransform.offsetMin = new Vector2(0f, containerRectTransform.offsetMin.y);
		containerRectTransform.offsetMax = new Vector2(width, containerRectTransform.offsetMax.y);

		for (int i = 0; i < itemCount; i++)
		{
			GameObject newItem = Instantiate(itemPrefab);

			newItem.transform.Find("Text").GetComponent<Text>().text = LanguageActivity.getString(LanguageActivity.getXMLString(EntityActivity.locations[i].name)) + " (" + EntityActivity.locations[i].multiplier + "x)";
			newItem.transform.Find("Image").GetComponent<Image>().sprite = EntityActivity.locations[i].getSprite();

			newItem.name = "location" + i;
			newItem.transform.SetParent(gameObject.transform, false);

			RectTransform rect = newItem.GetComponent<RectTransform>();

			// Example: container width 660, item width 200: items start at −330, −110 and 110,
			// leaving 20-unit gaps.
			float minX = -containerRectTransform.rect.width/2 + this.width * i * 1.1f;
			float minY = -containerRectTransform.rect.height / 2;
			rect.offsetMin = new Vector2(minX, minY);

			// The right and top offsets add the item's own size to its left and bottom offsets.
			float maxX = rect.offsetMin.x + this.width;
			float maxY = rect.offsetMin.y + this.height;
			rect.offsetMax = new Vector2(maxX, maxY);
		}
	}
}
