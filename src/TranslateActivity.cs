/*
 * Writes localized text onto every fixed interface label, button caption and tutorial line through
 * LanguageActivity.getString, which looks strings up by key. Labels are wired in the inspector.
 * Repeated captions such as cancel, reset and next are held in lists and filled in loops.
 * translate also refreshes the settings titles in UIActivity and rebuilds entity names. It then
 * asks any location, special building, build and upgrade lists that already exist to redraw, so it
 * can run again after the language changes. translateConfirmPosition sets the one label whose text
 * depends on what is being placed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TranslateActivity : MonoBehaviour {

    public Text languagesText;
    public Text boostsText;
    public Text languageText;
    public Text soundText;
    public Text musicText;
    public Text moreText;
    public Text madebyText;
    public Text resettingText;
    public Text achievementsText;
    public Text leaderboardsText;
    public Text totalMoneyEarnedText;
    public Text currentLocationBoostText;
    public Text numberofFarmsText;
    public Text numberofDecorationsText;
    public Text numberofAnimalsText;
    public Text resetWarningText;
    public Text resetProgressText;
    public Text boostTimeText;
    public Text locationsTitle;
    public Text informationTitle;
    public Text specialBuildingTitle;
    public Text decorationText;
    public Text deleteText;
    public Text deleteConfirmationText;
    public Text deleteTitle;
    public Text specialGiftTitle;
    public Text giftText;
    public Text watchAdText;
    public Text viewAdText;
    public Text newLocationText;
    public Text prevLocationsText;
    public Text selectPositionText;
    public Text positionConfirmationText;
    public Text welcomeBackText;
    public Text doubleText;
    public Text restartBoostText;
    public Text upgradeTutorialText;
    public Text rateTitleText;
    public Text rateText;
    public Text rateLaterText;
    public Text rateNeverText;

    /// <summary>
    /// Cancel buttons are stored as objects, and the caption comes from each one's child named
    /// "Text". If a button has no such child, Find returns null and the text assignment throws.
    /// </summary>
    public List<GameObject> cancelButtons = new List<GameObject>();
    /// <summary>
    /// Every "next" caption in the tutorial dialogs gets the same string, so new ones only need
    /// adding here.
    /// </summary>
    public List<Text> nextTexts = new List<Text>();
    public List<Text> resetTexts = new List<Text>();
    public Text tutHelloThereText;
    public Text tutYourFarmText;
    public Text tutEmptyText;
    public Text tutBeginText;
    public Text tutFirstText;
    public Text tutGoodJobText;
    public Text tutBasicsText;
    public Text tutDiscoverText;
    public Text noText;
    public Text yesText;
    public Text backupAvailableText;
    public Text wouldyouliketoloaditText;

    /// <summary>
    /// Set in Awake. The static translateConfirmPosition depends on it, so that method must not run
    /// before this component has awoken.
    /// </summary>
    public static TranslateActivity Instance;
    void Awake () {
        Instance = this;
	}

    /// <summary>
    /// Fills every label in turn. The first exception, such as from an unassigned label field,
    /// stops it and leaves the labels after it in the old language.
    /// </summary>
    public void translate () {
        upgradeTutorialText.text = LanguageActivity.getString("oh,_one_more_thing:_farmland_will_bounce_when_it_is_upgradeable!");
        foreach (GameObject obj in cancelButtons)
        {
            obj.transform.Find("Text").GetComponent<Text>().text = LanguageActivity.getString("cancel");
        }
        foreach (Text text in resetTexts)
        {
            text.text = LanguageActivity.getString("reset");
        }
        string withFarms = LanguageActivity.getString("farms");
        string withDecorations = LanguageActivity.getString("decorations");
        string withAnimals = LanguageActivity.getString("animals");
        languagesText.text = LanguageActivity.getString("languages");
        boostsText.text = LanguageActivity.getString("boosts");
        languageText.text = LanguageActivity.getString("language");
        soundText.text = LanguageActivity.getString("sound");
        musicText.text = LanguageActivity.getString("music");
        moreText.text = LanguageActivity.getString("more");
        madebyText.text = LanguageActivity.getString("made_by") + " Sam Example";
        resettingText.text = LanguageActivity.getString("by_ressetting_you_will_lose_all_your_progress") + "!";
        achievementsText.text = LanguageActivity.getString("achievements");
        // Some keys are passed through MainActivity.UppercaseFirst before display, and others are
        // shown exactly as stored.
        leaderboardsText.text = MainActivity.UppercaseFirst(LanguageActivity.getString("leaderboards"));
        resetProgressText.text = LanguageActivity.getString("reset_progress");
        // The "2x" prefix is not localized, and only the duration text after it comes from the
        // string table.
        boostTimeText.text = "2x " + LanguageActivity.getString("for_30_minutes"); ;
        // The five settings titles are stored by index 0 to 4 and then applied together by
        // setSettingsTitle, so all slots must be filled before that call.
        UIActivity.settingsTitles[0] = LanguageActivity.getString("statistics");
        UIActivity.settingsTitles[1] = LanguageActivity.getString("game_services");
        UIActivity.settingsTitles[2] = LanguageActivity.getString("settings");
        UIActivity.settingsTitles[3] = LanguageActivity.getString("about");
        UIActivity.settingsTitles[4] = LanguageActivity.getString("reset");
        UIActivity.setSettingsTitle();
        totalMoneyEarnedText.text = LanguageActivity.getString("total_money_earned");
        currentLocationBoostText.text = LanguageActivity.getString("current_location_boost");
        // Built from the shared "number_of" prefix plus the lowercase plural, the same plural keys
        // StatsDialog uses for its values.
        numberofAnimalsText.text = LanguageActivity.getString("number_of") + " " + LanguageActivity.getString("animals").ToLower();
        numberofDecorationsText.text = LanguageActivity.getString("number_of") + " " + LanguageActivity.getString("decorations").ToLower();
        numberofFarmsText.text = LanguageActivity.getString("number_of") + " " + LanguageActivity.getString("farms").ToLower();
        resetWarningText.text = LanguageActivity.getString("are_you_sure_you_want_to_reset_all_of_your_progress?");
        locationsTitle.text = MainActivity.UppercaseFirst(LanguageActivity.getString("locations"));
        informationTitle.text = MainActivity.UppercaseFirst(LanguageActivity.getString("information"));
        // Each dialog's Instance is checked for null because that dialog may not have been created
        // yet. The check lets translate run at startup without it.
        if (LocationsDialog.Instance != null)
        {
            LocationsDialog.Instance.setTexts();
        }
        if (LocationsList.Instance != null)
        {
            LocationsList.Instance.setItems();
        }
        specialBuildingTitle.text = MainActivity.UppercaseFirst(LanguageActivity.getString("special_buildings"));
        // Entity names are refreshed in both singular and plural forms before the special
        // building, build and upgrade lists below are asked to reload their data.
        EntityActivity.setEntitiesNamesSingle();
        EntityActivity.setEntitiesNames();
        if (SpecialBuildingsList.Instance != null)
        {
            SpecialBuildingsList.Instance.setData();
        }

        if (BuildList.Instance != null)
        {
            BuildList.Instance.setData();
        }
        if (UpgradeList.Instance != null)
        {
            // The list is refreshed with false as its argument.
            UpgradeList.Instance.setItems(false);
        }
        if (DecorList.Instance != null)
        {
            DecorList.Instance.setItems(false);
        }
        decorationText.text = MainActivity.UppercaseFirst(LanguageActivity.getString("decoration"));
        deleteText.text = LanguageActivity.getString("to_delete");
        deleteConfirmationText.text = LanguageActivity.getString("do_you_really_want_to_delete_this_farmland?");
        deleteTitle.text = LanguageActivity.getString("to_delete");
        specialGiftTitle.text = LanguageActivity.getString("special_gift");
        giftText.text = LanguageActivity.getString("a_special_present,_just_for_you!");
        watchAdText.text = LanguageActivity.getString("watch_an_ad_to_get_this_special_present!");
        viewAdText.text = LanguageActivity.getString("view_ad");
        newLocationText.text = LanguageActivity.getString("new_location") + "!";
        prevLocationsText.text = MainActivity.UppercaseFirst(LanguageActivity.getString("previous_locations")) + ":";
        selectPositionText.text = LanguageActivity.getString("select_position...");
        welcomeBackText.text = LanguageActivity.getString("welcome_back!");
        doubleText.text = LanguageActivity.getString("redouble");
        restartBoostText.text = LanguageActivity.getString("tap_here_to_restart!");
        rateTitleText.text = LanguageActivity.getString("rate_this_game?");
        rateText.text = LanguageActivity.getString("are_you_enjoying_idle_farm_tycoon,_and_would_you_like_to_rate_it_in_the_play_store?");
        rateLaterText.text = LanguageActivity.getString("later");
        rateNeverText.text = LanguageActivity.getString("no,_never");
        tutHelloThereText.text = LanguageActivity.getString("hello_there!");
        tutYourFarmText.text = LanguageActivity.getString("this_is_your_farm");
        tutEmptyText.text = LanguageActivity.getString("but_it_is_still_pretty_empty...");
        tutBeginText.text = LanguageActivity.getString("let's_begin!");
        tutFirstText.text = LanguageActivity.getString("place_your_first_farm_here.");
        tutGoodJobText.text = LanguageActivity.getString("good_job!");
        tutBasicsText.text = LanguageActivity.getString("now_you_know_the_basics!");
        tutDiscoverText.text = LanguageActivity.getString("discover_the_many_other_things_which_you_can_do!");
        // Each entry is a Text directly, unlike cancelButtons, so no child lookup is needed.
        foreach (Text text in nextTexts)
        {
            text.text = LanguageActivity.getString("next");
        }
        noText.text = LanguageActivity.getString("no");
        yesText.text = LanguageActivity.getString("yes");
        backupAvailableText.text = LanguageActivity.getString("backup_available");
        wouldyouliketoloaditText.text = LanguageActivity.getString("would_you_like_to_load_it?");
    }

    /// <summary>
    /// 'd' selects the decoration question, and any other character selects the farmland question.
    /// </summary>
    public static void translateConfirmPosition(char c)
    {
        if (c == 'd')
        {
            Instance.positionConfirmationText.text = LanguageActivity.getString("do_you_want_to_place_the_new_decoration_here?");
        } else
        {
            Instance.positionConfirmationText.text = LanguageActivity.getString("do_you_want_to_place_the_new_farmland_here?");
        }
    }


}
