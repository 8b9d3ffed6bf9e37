/*
 * Saves the game to PlayerPrefs when the app is paused or quits, and rebuilds it from PlayerPrefs
 * when the app resumes. On resume, loadData destroys the current farm and decoration objects, and
 * the load coroutine then restores settings, upgrade levels, decorations and farms before it
 * recomputes costs and profit per second. It then measures the time since the last save and hands
 * it to setOfflineProgress. That method caps the time, uses up any saved boost time, and either
 * shows a welcome-back dialog or pays the earnings through addProfits. Most state lives in static
 * fields of other classes, so the order of the restore steps matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//#############################################################################################

public class OfflineActivity : MonoBehaviour
{
    /// <summary>
    /// Starts true and stays true until load reads the saved flag; saveData always writes 0, so it
    /// only stays true when nothing has been saved yet.
    /// </summary>
    public static bool isFirstTime = true; // Is user entering the game first time.
    /// <summary>
    /// Whole seconds between the last save and the latest load, before setOfflineProgress clamps
    /// them.
    /// </summary>
    public static int timeDifference; // Offline time.
    /// <summary>
    /// This file never assigns it; setOfflineProgress caps offline time at this many hours times
    /// 3600, so if it stays 0 every offline period counts as zero seconds.
    /// </summary>
    public static int maxOfflineTime; // Maximun offline time in hours.

    private long previousTime;
    private long currentTime; // Time in seconds.

    /// <summary>
    /// Static, so it keeps its last value when setOfflineProgress skips the calculation during a
    /// video ad.
    /// </summary>
    public static Number offlineEarned; // Money earned while being offline.
    
    public static OfflineActivity Instance; // Singletone.

    /// <summary>
    /// Each Awake overwrites Instance, so the last OfflineActivity to wake is the one other code
    /// reaches.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // True means the app is going to the background and false means it is coming back, so
        // every resume reloads from the data that the pause just saved.
        if (pauseStatus)
            saveData();
        else
            loadData();
    }

    private void OnApplicationQuit()
    {
        saveData();
    }

    //#########################################################################################

    // Converts bool to int.
    public static int boolToInt(bool val)
    {
        if (val)
            return 1;
        else
            return 0;
    }

    // Converts int to bool.
    public static bool intToBool(int val)
    {
        // Any nonzero value maps to true, not only 1.
        if (val != 0)
            return true;
        else
            return false;
    }

    //=========================================================================================

    // Saves all game data.
    private void saveData()
    {
        // Wipes every PlayerPrefs key first, including ones this method does not rewrite, so
        // entries past the current counts (such as a farm index that no longer exists) and fence
        // indices of decorations that are no longer fences do not survive.
        PlayerPrefs.DeleteAll();

        // Save general data.
        PlayerPrefs.SetInt("shouldDisplayRestart", BoostActivity.shouldDisplayRestartDialog);
        PlayerPrefs.SetInt("language", (int)LanguageActivity.getLanguage());
        // Money is stored as its float value plus its multiplier enum as an int, and load rebuilds
        // the Number from the two keys.
        PlayerPrefs.SetFloat("money_value", MainActivity.money.getValue());
        PlayerPrefs.SetInt("money_mul", (int)MainActivity.money.getMultiplier());
        
        PlayerPrefs.SetFloat("total_money_value", MainActivity.totalMoney.getValue());
        PlayerPrefs.SetInt("total_money_mul", (int)MainActivity.totalMoney.getMultiplier());
        PlayerPrefs.SetInt("cropsIndex", MainActivity.cropsIndex);
        PlayerPrefs.SetInt("treesIndex", MainActivity.treesIndex);
        PlayerPrefs.SetInt("bushesIndex", MainActivity.bushesIndex);
        PlayerPrefs.SetInt("animalsIndex", MainActivity.animalsIndex);
        PlayerPrefs.SetInt("locationIndex", MainActivity.locationIndex);
        // The farm and decoration counts are written so load knows how many indexed keys to read
        // back.
        PlayerPrefs.SetInt("farmAmount", MainActivity.farmObjects.Count);
        PlayerPrefs.SetInt("decorAmount", MainActivity.decorObjects.Count);
        PlayerPrefs.SetInt("silloIndex", MainActivity.silloIndex);
        PlayerPrefs.SetInt("decorIndex", MainActivity.decorIndex);
        PlayerPrefs.SetInt("houseIndex", MainActivity.houseIndex);
        PlayerPrefs.SetInt("soundVolume", MainActivity.soundVolume);
        PlayerPrefs.SetFloat("musicVolume", MainActivity.musicVolume);
        PlayerPrefs.SetInt("shouldTutorial", boolToInt(TutorialActivity.shouldTutorial));
        PlayerPrefs.SetInt("logInOnStart", boolToInt(GooglePlayServicesActivity.logInOnStart));
        PlayerPrefs.SetInt("boostTimeIndex", BoostActivity.boostTimeIndex);
        // Always 0, so any later load sets isFirstTime to false.
        PlayerPrefs.SetInt("isFirstTime", 0);
        
        // Saving special building data.
        for (int a = 0; a < 4; a++)
            PlayerPrefs.SetInt("specialBuildingIndex" + a, MainActivity.upgradeCentres[a].upgradeIndex);

        PlayerPrefs.SetInt("rateIndex", MainActivity.rateIndex);
        PlayerPrefs.SetInt("stopShowingRateDialog", MainActivity.stopShowingRateDialog);

        // Saving crops data.
        for (int a = 0; a < MainActivity.cropsIndex; a++)
            PlayerPrefs.SetInt("cropsUpgradeIndex" + a, EntityActivity.crops[a].upgradeIndex);

        // Saving tres data.
        for (int a = 0; a < MainActivity.treesIndex; a++)
            PlayerPrefs.SetInt("treesUpgradeIndex" + a, EntityActivity.trees[a].upgradeIndex);

        // Saving bushes data.
        for (int a = 0; a < MainActivity.bushesIndex; a++)
            PlayerPrefs.SetInt("bushesUpgradeIndex" + a, EntityActivity.bushes[a].upgradeIndex);

        // Saving animals data.
        for (int a = 0; a < MainActivity.animalsIndex; a++)
            PlayerPrefs.SetInt("animalsUpgradeIndex" + a, EntityActivity.animals[a].upgradeIndex);

        // Saving farms data.
        for (int a = 0; a < MainActivity.farmObjects.Count; a++)
        {
            // Coordinates are cut to whole numbers (3.7 becomes 3) and y is not saved, so load
            // places every farm at y = 0 on integer x and z.
            PlayerPrefs.SetInt("farmsPosition_X" + a, (int)MainActivity.farmObjects[a].position.x);
            PlayerPrefs.SetInt("farmsPosition_Z" + a, (int)MainActivity.farmObjects[a].position.z);
            PlayerPrefs.SetInt("farmsUpgradeIndex" + a, MainActivity.farmObjects[a].upgradeIndex);
            // The entity name and its order code are what load uses to find the entity type and
            // the entity itself.
            PlayerPrefs.SetString("farmsEntity" + a, MainActivity.farmObjects[a].entity.name);
            PlayerPrefs.SetInt("farmsEntityOrder" + a, MainActivity.farmObjects[a].entity.entityOrder);
        }

        // Saving decoration data.
        for (int a = 0; a < MainActivity.decorObjects.Count; a++)
        {
            PlayerPrefs.SetInt("decorsPosition_X" + a, (int)MainActivity.decorObjects[a].position.x);
            PlayerPrefs.SetInt("decorsPosition_Z" + a, (int)MainActivity.decorObjects[a].position.z);
            PlayerPrefs.SetString("decorsCrop" + a, MainActivity.decorObjects[a].decor.name);

            // Refreshes the stored angle from the live transform, cut to an int, so the saved
            // value matches what the player sees now.
            MainActivity.decorObjects[a].angle = (int)MainActivity.decorObjects[a].transform.eulerAngles.y;
            PlayerPrefs.SetInt("decorsAngle" + a, MainActivity.decorObjects[a].angle);

            // A fence index is written only for decorations whose name matches the fence entry.
            if (MainActivity.decorObjects[a].decor.name.Equals(EntityActivity.fence.name))
                PlayerPrefs.SetInt("decorsFenceIndex" + a, MainActivity.decorObjects[a].fenceIndex);
        }

        // Takes the current UTC time in seconds, measured from a fixed reference, for offline
        // tracking; load measures against the same reference and uses only the difference.
        DateTime startDate = DateTime.Now;
        startDate = startDate.ToUniversalTime();

        DateTime endDate = new DateTime(0).ToUniversalTime();
        TimeSpan diffResult = startDate - endDate;

        double lastSeconds = diffResult.TotalSeconds;
        // Stored as a string because PlayerPrefs has no double setter, and a float would lose
        // whole seconds at this size.
        PlayerPrefs.SetString("lastoffline", lastSeconds.ToString());

        // Writes the keys to disk at once instead of waiting for Unity to do it.
        PlayerPrefs.Save();
    }

    // Removes all current game's objects and initiates load().
    private void loadData()
    {
        // Existing objects are destroyed and the lists cleared so the reload does not duplicate
        // farms or decorations.
        for (int a = 0; a < MainActivity.farmObjects.Count; a++)
            Destroy(MainActivity.farmObjects[a].gameObject);
        for (int a = 0; a < MainActivity.decorObjects.Count; a++)
            Destroy(MainActivity.decorObjects[a].gameObject);
        
        MainActivity.farmObjects.Clear();
        MainActivity.decorObjects.Clear();

        // Runs as a coroutine so load can wait one frame first.
        StartCoroutine(load());
    }

    // Loads saved game data.
    private IEnumerator load()
    {
        // Unity destroys objects at the end of the frame, so waiting one frame makes sure the
        // objects destroyed in loadData are gone before new ones are created.
        yield return null;

        BoostActivity.shouldDisplayRestartDialog = PlayerPrefs.GetInt("shouldDisplayRestart", 0);

        int languageIndex = 0;

        // Defaults to the system language if its name matches a Language enum member, otherwise to
        // index 0; a saved language always wins over both.
        if (Enum.IsDefined(typeof(LanguageActivity.Language), LanguageActivity.getSystemLanguage()))
            languageIndex = (int)Enum.Parse(typeof(LanguageActivity.Language), LanguageActivity.getSystemLanguage());

        LanguageActivity.language = (LanguageActivity.Language)PlayerPrefs.GetInt("language", languageIndex);
        LanguageActivity.startUp();


        // With no save, both money and total money start from the value parsed from
        // MainActivity.S_money.
        float moneyValue = PlayerPrefs.GetFloat("money_value", Number.convertToNumber(MainActivity.S_money).getValue());
        int mulIndex = PlayerPrefs.GetInt("money_mul", (int)Number.convertToNumber(MainActivity.S_money).getMultiplier());
        MainActivity.money = new Number(moneyValue, (Number.Multiplier)mulIndex);

        float totalMoneyValue = PlayerPrefs.GetFloat("total_money_value", Number.convertToNumber(MainActivity.S_money).getValue());
        int totalMoneyMul = PlayerPrefs.GetInt("total_money_mul", (int)Number.convertToNumber(MainActivity.S_money).getMultiplier());
        MainActivity.totalMoney = new Number(totalMoneyValue, (Number.Multiplier)totalMoneyMul);
        // A new game starts with one crop unlocked and no trees, bushes, animals or extra
        // locations.
        MainActivity.cropsIndex = PlayerPrefs.GetInt("cropsIndex", 1);
        MainActivity.treesIndex = PlayerPrefs.GetInt("treesIndex", 0);
        MainActivity.bushesIndex = PlayerPrefs.GetInt("bushesIndex", 0);
        MainActivity.animalsIndex = PlayerPrefs.GetInt("animalsIndex", 0);
        MainActivity.locationIndex = PlayerPrefs.GetInt("locationIndex", 0);
        MainActivity.silloIndex = PlayerPrefs.GetInt("silloIndex", 0);
        MainActivity.houseIndex = PlayerPrefs.GetInt("houseIndex", 0);

        // The int is used directly as the volume, and the toggle is on for any nonzero value.
        MainActivity.soundVolume = PlayerPrefs.GetInt("soundVolume", 1);
        MainActivity.Instance.audioSource.volume = MainActivity.soundVolume;
        MainActivity.Instance.soundToggle.isOn = Convert.ToBoolean(MainActivity.soundVolume);

        MainActivity.musicVolume = PlayerPrefs.GetFloat("musicVolume", 0.8f);
        bool musicToggleValue = true;
        // Music counts as off when its volume is within 0.1 of zero, for example 0.05.
        if (MainActivity.musicVolume >= -0.1f && MainActivity.musicVolume <= 0.1f)
            musicToggleValue = false;
        MainActivity.Instance.musicToggle.isOn = musicToggleValue;

        // No default is given, so with no save this is false.
        GooglePlayServicesActivity.logInOnStart = intToBool(PlayerPrefs.GetInt("logInOnStart"));

        isFirstTime = intToBool(PlayerPrefs.GetInt("isFirstTime", 1));

        // Setting special buildings data.
        for (int a = 0; a < 4; a++)
        {
            // Each centre's index is applied before its amount, cost and scene object are set,
            // because those calls use it.
            MainActivity.upgradeCentres[a].upgradeIndex = PlayerPrefs.GetInt("specialBuildingIndex" + a, 0);

            MainActivity.setUpgradeCentreAmount(a);
            MainActivity.setUpgradeCentreCost(a);
            MainActivity.Instance.setUpgradeCentreObject(a);
        }

        // Sets default value for shop if none was saved.
        if (MainActivity.upgradeCentres[0].upgradeIndex == 0)
        {
            MainActivity.upgradeCentres[0].upgradeIndex = 1;

            MainActivity.setUpgradeCentreAmount(0);
            MainActivity.setUpgradeCentreCost(0);

            MainActivity.Instance.setUpgradeCentreObject(0);
        }

        MainActivity.rateIndex = PlayerPrefs.GetInt("rateIndex", 0);
        MainActivity.stopShowingRateDialog = PlayerPrefs.GetInt("stopShowingRateDialog", 0); //Get the data.

        MainActivity.decorIndex = PlayerPrefs.GetInt("decorIndex", 0); //Gettin the data.

        // Sets each crop's upgrade index to its saved value.
        for (int a = 0; a < MainActivity.cropsIndex; a++)
            EntityActivity.crops[a].upgradeIndex = PlayerPrefs.GetInt("cropsUpgradeIndex" + a);

        // Sets each tree's upgrade index to its saved value.
        for (int a = 0; a < MainActivity.treesIndex; a++)
            EntityActivity.trees[a].upgradeIndex = PlayerPrefs.GetInt("treesUpgradeIndex" + a);

        // Sets each bush' upgrade index to its saved value.
        for (int a = 0; a < MainActivity.bushesIndex; a++)
            EntityActivity.bushes[a].upgradeIndex = PlayerPrefs.GetInt("bushesUpgradeIndex" + a);

        // Sets each animal's upgrade index to its saved value.
        for (int a = 0; a < MainActivity.animalsIndex; a++)
            EntityActivity.animals[a].upgradeIndex = PlayerPrefs.GetInt("animalsUpgradeIndex" + a);

        // Sets profits and costs for all entities.
        EntityActivity.setAllEntitiesProfit();
        // Profits and upgrade costs are recomputed only after every upgrade index is restored,
        // since they depend on those indices.
        EntityActivity.setAllEntitiesUpgradeCost();

        // Creates saved decoration objects.
        for (int a = 0; a < PlayerPrefs.GetInt("decorAmount"); a++)
        {
            // Finds the decoration by its saved name, so renaming a decoration breaks older saves.
            Decor decor = EntityActivity.decors.Find(Decor => Decor.name == PlayerPrefs.GetString("decorsCrop" + a));
            GameObject decorPrefab = decor.decorPrefab;
            Vector3 positon = new Vector3(PlayerPrefs.GetInt("decorsPosition_X" + a), 0, PlayerPrefs.GetInt("decorsPosition_Z" + a));

            // Spawns with the prefab's rotation and then replaces the euler angles with only the
            // saved y angle.
            GameObject prefabClone = Instantiate(decorPrefab, positon, decorPrefab.transform.rotation);
            prefabClone.transform.eulerAngles = new Vector3(0, PlayerPrefs.GetInt("decorsAngle" + a), 0);
            prefabClone.name = "decor" + a;

            // Each restored decoration gets a DecorObject, a box collider and the "Farm" tag, in
            // the same way placed objects are set up.
            prefabClone.AddComponent<DecorObject>();
            MainActivity.addBoxCollider(prefabClone);
            prefabClone.tag = "Farm";

            DecorObject decorObject = prefabClone.GetComponent<DecorObject>();
            MainActivity.decorObjects.Add(decorObject);

            decorObject.position = positon;
            decorObject.index = a;
            decorObject.decor = decor;
            decorObject.angle = PlayerPrefs.GetInt("decorsAngle" + a);

            // Checks if decoration object has fence's data.
            if (decorObject.decor.name.Equals(EntityActivity.fence.name))
            {
                decorObject.fenceIndex = PlayerPrefs.GetInt("decorsFenceIndex" + a);
                
                // Maps the fence index to a prefab and rotation: 0 or 1 is a straight fence at 0
                // or 90 degrees, 2 to 5 is a corner at (index − 2) × 90 degrees (4 gives 180), and
                // 6 is a crossing at 0 degrees.
                if (decorObject.fenceIndex == 0 || decorObject.fenceIndex == 1)
                {
                    decorObject.decor.decorPrefab = EntityActivity.Instance.decorGameObjects[0];
                    decorObject.decor.decorPrefab.transform.eulerAngles = new Vector3(0, decorObject.fenceIndex * 90, 0);
                }
                else if (decorObject.fenceIndex > 1 && decorObject.fenceIndex <= 5)
                {
                    decorObject.decor.decorPrefab = EntityActivity.Instance.cornerFence;
                    decorObject.decor.decorPrefab.transform.eulerAngles = new Vector3(0, (decorObject.fenceIndex - 2) * 90, 0);
                }
                else if (decorObject.fenceIndex == 6)
                {
                    decorObject.decor.decorPrefab = EntityActivity.Instance.crossingFence;
                    decorObject.decor.decorPrefab.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                
                // The clone's mesh is taken from the fence entry's prefab after the choice above,
                // so the spawned object shows the fence shape.
                prefabClone.GetComponent<MeshFilter>().mesh = EntityActivity.fence.decorPrefab.GetComponent<MeshFilter>().sharedMesh;
            }
        }

        // Creates saved own farms.
        for (int a = 0; a < PlayerPrefs.GetInt("farmAmount"); a++)
        {
            Entity entity = null;
            GameObject farmObject = null;

            // The saved order code is matched against each entity class's order to choose which
            // list to search and how to build the farm object.
            if (PlayerPrefs.GetInt("farmsEntityOrder" + a) == Crop.getEntityOrder())
            {
                entity = EntityActivity.crops.Find(Crop => Crop.name == PlayerPrefs.GetString("farmsEntity" + a));
                farmObject = new GameObject();
                MainActivity.Instance.initiateCropFarm(farmObject, ((Crop)entity).cropPrefab);
            }
            else if (PlayerPrefs.GetInt("farmsEntityOrder" + a) == Tree.getEntityOrder())
            {
                entity = EntityActivity.trees.Find(Tree => Tree.name == PlayerPrefs.GetString("farmsEntity" + a));
                farmObject = new GameObject();
                // Trees and bushes both use initiateTreesFarm, with the stage model chosen by the
                // saved upgrade index, so that index must be within the stage array.
                MainActivity.Instance.initiateTreesFarm(farmObject, ((Tree)entity).treeStages[PlayerPrefs.GetInt("farmsUpgradeIndex" + a)]);
            }
            else if (PlayerPrefs.GetInt("farmsEntityOrder" + a) == Bush.getEntityOrder())
            {
                entity = EntityActivity.bushes.Find(Bush => Bush.name == PlayerPrefs.GetString("farmsEntity" + a));
                farmObject = new GameObject();
                MainActivity.Instance.initiateTreesFarm(farmObject, ((Bush)entity).bushStages[PlayerPrefs.GetInt("farmsUpgradeIndex" + a)]);
            }
            else if (PlayerPrefs.GetInt("farmsEntityOrder" + a) == Animal.getEntityOrder())
            {
                entity = EntityActivity.animals.Find(Animal => Animal.name == PlayerPrefs.GetString("farmsEntity" + a));
                Animal animal = (Animal)entity;
                // Animal farms are created from their farm base at LevelManager.clickPosition and
                // then moved to the saved position below.
                farmObject = GameObject.Instantiate(animal.getAnimalFarmBase().getFarmBase(), LevelManager.clickPosition, Quaternion.identity);
                MainActivity.Instance.initiateAnimalFarm(farmObject, animal);
            }

            Vector3 positon = new Vector3(PlayerPrefs.GetInt("farmsPosition_X" + a), 0, PlayerPrefs.GetInt("farmsPosition_Z" + a));
            farmObject.transform.position = positon;
            farmObject.name = "farm" + a;
            // Registers the farm in MainActivity with its saved upgrade level and entity, so it is
            // part of the next save.
            MainActivity.addFarmObject(farmObject, positon, PlayerPrefs.GetInt("farmsUpgradeIndex" + a), entity);
        }

        // Sets opprtunity for getting active profits. 
        MainActivity.setFarmCost();
        MainActivity.setBuyCost();
        MainActivity.setLocationsCost();
        MainActivity.setSilloCost();

        // Must run before setOfflineProgress, because offline earnings are computed from
        // totalProfitsPerSecond.
        MainActivity.setTotalProfitsPerSecond();

        MainActivity.Instance.setSillos();
        MainActivity.setHouseCost();
        MainActivity.Instance.setHouseGameObject();
        MainActivity.Instance.setFlagObject();

        // Gets the time while being offline.
        string lastOffline = PlayerPrefs.GetString("lastoffline");
        
        DateTime startDate = DateTime.Now;
        startDate = startDate.ToUniversalTime();

        DateTime endDate = new DateTime(0).ToUniversalTime();
        TimeSpan diffResult = startDate - endDate;

        double currentSeconds = diffResult.TotalSeconds;
        // With no saved timestamp the last time equals now, so the offline time is 0.
        double lastSeconds = currentSeconds;
        if (!string.IsNullOrEmpty(lastOffline))
            lastSeconds = Convert.ToDouble(lastOffline);
        double totalOffline = currentSeconds - lastSeconds;

        // Fractional seconds are dropped by the int cast.
        timeDifference = (int)totalOffline;
        
        setOfflineProgress(timeDifference);

        MainActivity.Instance.startMusic();
    }

    //--------------------------------------------------------------------------------------------------

    // Passes or creates appropriate data with offline time.
    private void setOfflineProgress(int time)
    {
        // A negative difference, which happens when the clock moved backwards, counts as zero.
        if (time < 0)
            time = 0;
        
        // Caps offline time, for example at 7200 seconds when maxOfflineTime is 2.
        if (time > maxOfflineTime * 3600)
            time = maxOfflineTime * 3600;

        // The saved boostTimeIndex is used as the number of boost seconds left. If time is 300 and
        // 120 are left, 120 seconds are boosted and none remain; if time is 60, 60 are boosted and
        // 60 remain.
        int remainingBoostActiveTime = PlayerPrefs.GetInt("boostTimeIndex", 0);
        int boostActiveTime;

        if (time >= remainingBoostActiveTime)
        {
            boostActiveTime = remainingBoostActiveTime;
            remainingBoostActiveTime = 0;
        }
        else
        {
            boostActiveTime = time;
            remainingBoostActiveTime -= boostActiveTime;
        }

        // Adds boost time if necessary.
        if (remainingBoostActiveTime != 0)
        {
            // Only a boost that is still running is restored; when it is used up,
            // BoostActivity.boostTimeIndex is not changed here.
            BoostActivity.Instance.showBoostIcon();
            BoostActivity.boostTimeIndex = remainingBoostActiveTime;
        }

        bool showWelcomeBack = false;

        // Calculates the money if video ads was not showing
        if (!AdActivity.boostVideoActive && !AdActivity.giftVideoActive && !AdActivity.doubleVideoActive)
        {
            // Earnings are computed only when no reward video is active; otherwise offlineEarned
            // keeps its previous value.
            offlineEarned = totalMoney(time, boostActiveTime);

            // The welcome-back dialog needs both positive earnings and more than 20 seconds away.
            if (offlineEarned.isGreaterThen(0) && time > 20)
                showWelcomeBack = true;
        }

        // The money dialog and the main menu button are shown first, and the welcome-back branch
        // hides them again.
        UIActivity.Instance.moneyDialog.gameObject.SetActive(true);
        UIActivity.setAnchoredPosition(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogShowed);
        UIActivity.Instance.mainMenuButton.SetActive(true);
        UIActivity.setAnchoredPosition(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonShowed);

        // Start dialog if user was offline for over 20 seconds.
        if (showWelcomeBack)
        {
            // Closes money dialog and main menu button.
            UIActivity.Instance.moneyDialog.gameObject.SetActive(false);
            UIActivity.setAnchoredPosition(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogClosed);
            UIActivity.Instance.mainMenuButton.SetActive(false);
            UIActivity.setAnchoredPosition(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonClosed);

            // Sets welcome back dialog values.
            UIActivity.showWelcomeBackDialog = true;
            UIActivity.Instance.welcomeBackDialog.SetActive(true);
            UIActivity.setAnchoredPosition(UIActivity.Instance.welcomeBackDialog, UIActivity.welcomeBackMenuShowed);
            UIActivity.Instance.welcomeBackDialog.GetComponent<CanvasGroup>().alpha = 1;
            UIActivity.Instance.enableBlur();

            Text welcomeText = UIActivity.Instance.welcomeBackDialog.transform.Find("Text").GetComponent<Text>();
            // The largest unit that fits wins, with integer division: 90 seconds gives "1 minute",
            // and 7500 gives "2 hours". Days appear only when the cap allows 86400 seconds or
            // more.
            string timeText = time + " " + LanguageActivity.getString("seconds") + ". ";

            // Recalculates the time and display it.
            if (time == 1)
                timeText = time + " " + LanguageActivity.getString("second") + ". ";
            if (time >= 60)
            {
                timeText = time / 60 + " " + LanguageActivity.getString("minutes") + ". ";
                if (time / 60 == 1)
                    timeText = time / 60 + " " + LanguageActivity.getString("minute") + ". ";
            }
            if (time >= 3600)
            {
                timeText = time / 3600 + " " + LanguageActivity.getString("hours") + ". ";
                if (time / 3600 == 1)
                    timeText = time / 3600 + " " + LanguageActivity.getString("hour") + ". ";
            }
            if (time >= 86400)
            {
                timeText = time / 86400 + " " + LanguageActivity.getString("days") + ". ";
                if (time / 86400 == 1)
                    timeText = time / 86400 + " " + LanguageActivity.getString("day") + ". ";
            }

            // Fills the localized sentence by replacing its [INSERT] placeholder with the
            // formatted earnings.
            welcomeText.text = LanguageActivity.getString("you_were_gone_for") + " " + timeText + "\n\n" + LanguageActivity.getString("you_earned_$[INSERT],_while_you_were_gone.").Replace("[INSERT]", offlineEarned.ToString());
        }
        else 
            addProfits(offlineEarned);

        // Shows rate dialog if all conditions are valid.
        if (MainActivity.stopShowingRateDialog == 0)
        {
            // onRateIndex decides whether showRateDialog is set, and the flag is cleared after
            // opening so the dialog opens once per trigger.
            MainActivity.onRateIndex();

            if (MainActivity.showRateDialog)
            {
                UIActivity.Instance.openRateDialog();
                MainActivity.showRateDialog = false;
            }
        }
    }

    // Gets total money earned in a given time.
    private Number totalMoney(int time, int boostActiveTime)
    {
        // Takes profit per second times the capped offline seconds and scales it by the current
        // location's multiplier. It then adds profit per second times the boosted seconds, so
        // boosted seconds pay an extra unscaled amount on top.
        Number num = MainActivity.totalProfitsPerSecond.multiply(time);
        return num.multiply(EntityActivity.locations[MainActivity.locationIndex].multiplier).add(MainActivity.totalProfitsPerSecond.multiply(boostActiveTime)).multiply(1);
    }

    //=========================================================================================

    // Adds profits with animation.
    public void addProfits(Number money)
    {
        // Nothing is paid when the amount equals zero or while any reward video is active.
        if (!money.Equals(Number.convertToNumber(0)) && !AdActivity.boostVideoActive && !AdActivity.giftVideoActive && !AdActivity.doubleVideoActive)
        {
            UIActivity.Instance.addMoneyDialog.transform.Find("Text").GetComponent<Text>().text = "+ " + money.ToString();
            // Both coroutines start together: the popup slides in after 0.5 seconds, and the money
            // is credited after 4 seconds.
            StartCoroutine(waitBeforeShowing(money));
            StartCoroutine(showAddMoneyDialog());
        }
    }

    // Shows add money dialog with animation.
    private IEnumerator showAddMoneyDialog()
    {
        yield return new WaitForSeconds(0.5f);

        UIActivity.Instance.addMoneyDialog.SetActive(true);
        // Slides the add-money popup from its closed to its shown position.
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.addMoneyDialog, UIActivity.addMoneyDialogClosed, UIActivity.addMoneyDialogShowed, 3, true));
    }

    // Waits 4 seconds and adds money. Scales money button.
    private IEnumerator waitBeforeShowing(Number money)
    {
        yield return new WaitForSeconds(4);

        // The amount is added to both the spendable money and the lifetime total, then the money
        // text is refreshed.
        MainActivity.money = MainActivity.money.add(money);
        MainActivity.totalMoney = MainActivity.totalMoney.add(money);
        MainActivity.setMoneyText();
        StartCoroutine(UIActivity.scaleButton(UIActivity.Instance.moneyDialog));
        // Moves the popup back to its closed position after the money has been credited.
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.addMoneyDialog, UIActivity.addMoneyDialogClosed, 9, false));
    }
    
}
