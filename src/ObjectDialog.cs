/*
 * Fills the object panel for whichever BlockObject is selected. The farm property tells farms from
 * decorations, so decorations get their name, a decoration label and no upgrade button or level.
 * ObjectDialog.blockObject must be set before the setters run, as UIActivity.onFarmMenuOpenClick
 * does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectDialog : MonoBehaviour
{
	public static ObjectDialog Instance;
	public static BlockObject blockObject;

	public Text titleText, profitsText, levelText;
	public GameObject upgradeButton;

	void Awake()
	{
		Instance = this;
	}

	FarmObject farm
	{
		get { return blockObject as FarmObject; }
	}

	public void setTitleText()
	{
		// Anything that is not a FarmObject is cast to DecorObject.
		string name = farm != null ? farm.entity.name : ((DecorObject)blockObject).decor.name;
		titleText.text = LanguageActivity.getString(LanguageActivity.getXMLString(name));
	}

	public void setProfitsText()
	{
		if (farm != null)
			profitsText.text = LanguageActivity.getString("profit") + " / s: $" + farm.profit.ToString();
		else
			profitsText.text = MainActivity.UppercaseFirst(LanguageActivity.getString("decoration"));
	}

	public void setButtonText()
	{
		upgradeButton.SetActive(farm != null);
		if (farm == null)
			return;

		Text buttonText = upgradeButton.transform.Find("Text").GetComponent<Text>();
		int lastStage = farm.entity.entityAmount - 1;
		if (farm.upgradeIndex < lastStage)
			buttonText.text = LanguageActivity.getString("to_upgrade") + " ($" + farm.upgradeCost.ToString() + ")";
		else
			buttonText.text = LanguageActivity.getString("fully_upgraded") + "!";
		// Dimmed when unaffordable or once upgradeIndex reaches entityAmount - 1; a four-stage
		// farm at upgradeIndex 2 shows 3/4 and a live button if money allows.
		UIActivity.checkButton(upgradeButton, farm.upgradeCost, farm.upgradeIndex, lastStage);
	}

	public void setCropData()
	{
		levelText.gameObject.SetActive(farm != null);
		if (farm != null)
			levelText.text = (farm.upgradeIndex + 1) + "/" + farm.entity.entityAmount;
	}
}
