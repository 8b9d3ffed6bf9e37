/*
 * Shows the current location in a dialog. Location pairs a name key with a multiplier and a
 * sprite. Awake stores the dialog in the static Instance. setTexts reads the entry at
 * MainActivity.locationIndex in EntityActivity.locations and fills the texts, image, upgrade
 * button state and previous control from it; Start calls it once the button is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class Location
{
	public string name;
	public float multiplier;
	private Sprite sprite;

	public Location(string name, float multiplier)
	{
		this.name = name;
		this.multiplier = multiplier;
	}

	public void setSprite(Sprite sprite)
	{
		this.sprite = sprite;
	}

	public Sprite getSprite()
	{
		return this.sprite;
	}
}

public class LocationsDialog : MonoBehaviour
{
	public Text nameText;
	public Text bonusText;
	public Text buttonText;
	public Image image;

	public static LocationsDialog Instance;

	public GameObject prevObject;

	float timeIndex = 0;

	GameObject button;
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// The button is taken as the direct parent of its label, so buttonText must sit right
		// under it; setTexts needs this first because it calls checkButton.
		button = buttonText.transform.parent.gameObject;
		setTexts();
	}

	public void checkButton()
	{
		UIActivity.checkButton(button, MainActivity.upgradeLocationsCost, MainActivity.locationIndex, EntityActivity.locations.Count);
	}

	public void onUpgradeLocations()
	{
		MainActivity.Instance.onUpgradeLocation();
	}
	
	public void setTexts()
	{
		Location location = EntityActivity.locations[MainActivity.locationIndex];
		nameText.text = LanguageActivity.getString(LanguageActivity.getXMLString(location.name));
		bonusText.text = LanguageActivity.getString("multiplier_factor") + ": " + location.multiplier + "x";

		// Only the last entry counts as fully upgraded: with 3 locations, indexes 0 and 1 show the
		// move-out cost and index 2 does not.
		if (MainActivity.locationIndex < EntityActivity.locations.Count - 1)
		{
			buttonText.text = LanguageActivity.getString("to_move_out") + " ($" + MainActivity.upgradeLocationsCost + ")";
		}
		else
		{
			buttonText.text = LanguageActivity.getString("fully_upgraded") + "!";
		}

		setSprite();
		checkButton();
		checkPrev();
	}

	public void checkPrev()
	{
		// The previous control appears from index 1 on, since index 0 has nothing before it.
		if (MainActivity.locationIndex >= 1)
		{
			prevObject.SetActive(true);
		}
		else
		{
			prevObject.SetActive(false);
		}
	}
	
	public void setSprite()
	{
		image.sprite = EntityActivity.locations[MainActivity.locationIndex].getSprite();
	}
}
