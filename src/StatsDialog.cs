/*
 * Shows the player's statistics: total money, the current location's multiplier, and counts of
 * farms, decorations and active animals. Awake registers the static Instance and fills every label
 * once through startUp. After that, Update refreshes only the money label, about ten times a
 * second. The other four labels change only when startUp is called again. Counts and plural words
 * are read from the static lists and strings on MainActivity, EntityActivity and LanguageActivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDialog : MonoBehaviour {

    public Text totalMoneyText;
    public Text locationBoostText;
    public Text placedFarmsText;
    public Text placedDecorsText;
    public Text numberOfAnimalsText;

    /// <summary>
    /// Set in Awake so other scripts can call startUp once placed objects or the location change.
    /// </summary>
    public static StatsDialog Instance;

	public void Awake () {
        Instance = this;
        startUp();
    }

    /// <summary>
    /// Seconds gathered since the money label was last written. Resetting it to zero drops any
    /// overshoot, so each refresh comes at least 0.1 s after the last.
    /// </summary>
    float timeIndex = 0;
    void Update()
    {
        timeIndex += Time.deltaTime;
        if (timeIndex > 0.1f)
        {
            timeIndex = 0;
            setTotalMoneyText();
        }
    }

    public void startUp()
    {
        setTotalMoneyText();
        setlocationBoostText();
        setPlacedFarmsText();
        setPlacedDecorsText();
        setNumberOfAnimalsText();
    }

    void setTotalMoneyText()
    {
        // Appending an empty string turns the money value into its default string form.
        totalMoneyText.text = MainActivity.totalMoney + "";
    }

    void setlocationBoostText()
    {
        // The multiplier of the location at MainActivity.locationIndex, for example 2 shown as
        // "2x".
        locationBoostText.text = EntityActivity.locations[MainActivity.locationIndex].multiplier + "x";
    }

    void setPlacedFarmsText()
    {
        int length = MainActivity.farmObjects.Count;
        string withFarms = " ";
        // Only a count of exactly 1 takes the singular word, so 0 shows as "0 farms" (in the
        // chosen language), 1 as "1 farm" and 5 as "5 farms".
        if (length == 1)
        {
            withFarms += LanguageActivity.getString("farm").ToLower();
        } else
        {
            withFarms += LanguageActivity.getString("farms").ToLower();
        }
        placedFarmsText.text = length + "" + withFarms;
    }

    void setPlacedDecorsText()
    {
        int length = MainActivity.decorObjects.Count;
        string withDecors = " ";
        if (length == 1)
        {
            withDecors += LanguageActivity.getString("decoration").ToLower();
        }
        else
        {
            withDecors += LanguageActivity.getString("decorations").ToLower();
        }
        placedDecorsText.text = length + "" + withDecors;
    }

    void setNumberOfAnimalsText()
    {
        // Counts only active children whose names contain "entity", inside farms whose entity is
        // an Animal. For example, two animal farms with three and two such children, of which two
        // and one are active, give 3.
        int length = 0;
        foreach (FarmObject farmObject in MainActivity.farmObjects)
        {
            if (farmObject.entity is Animal)
            {
                foreach (Transform child in farmObject.gameObject.transform)
                {
                    if (child.name.Contains("entity"))
                    {
                        if (child.gameObject.activeSelf)
                        {
                            length++;
                        }
                    }
                }
            }
        }
        string text = " ";
        if (length == 1)
        {
            text += LanguageActivity.getString("animal").ToLower();
        }
        else
        {
            text += LanguageActivity.getString("animals").ToLower();
        }
        numberOfAnimalsText.text = length + "" + text;


    }
}
