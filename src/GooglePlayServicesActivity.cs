/*
 * Signs the player into Google Play Games, reports achievements and leaderboard scores, and keeps
 * the game state in one cloud save slot as a single pipe-separated ASCII string. Start sets the
 * static Instance, then activates the platform and, when logInOnStart is true, authenticates. A
 * successful login opens the slot to read it for a first-time player and to write it otherwise.
 * openSave stores that choice in the static isSaving flag, which the SaveGameOpened callback reads
 * later. A successful read fills the static saveData array, which the dialog text, the newer-save
 * check and overwriteWithCloudSave all index by fixed field positions. Update reports achievements
 * and scores once per 25 seconds of accumulated frame time.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;

public class GooglePlayServicesActivity : MonoBehaviour
{
    /// <summary>
    /// Read only by startUp; a failed authentication sets it to false, so a later startUp call
    /// skips the automatic login while an explicit login call still tries.
    /// </summary>
    public static bool logInOnStart = true;

    /// <summary>
    /// Paired by index with multipliers: entry i is reported once money reaches one unit of
    /// multipliers[i], so multipliers needs at least as many entries as this array.
    /// </summary>
    public string[] moneyAchievements;
    /// <summary>
    /// Indexed by entity order in checkEntityAchievemens, so entry n belongs to the entities whose
    /// entityOrder is n.
    /// </summary>
    public string[] entityAchievements;

    public Number.Multiplier[] multipliers;

    /// <summary>
    /// Set in Start; the static helpers that need inspector fields (achievement ids, dialog text)
    /// reach them through it, so they rely on Start having run.
    /// </summary>
    public static GooglePlayServicesActivity Instance;

    /// <summary>
    /// Fields of the last successful cloud read, split on '|'; null until SaveRead succeeds.
    /// Layout: 0-1 money, 2-3 total money, 4-8 crop, tree, bush, animal and location counts, 9 farm
    /// count, 10 decor count, 11-13 sillo, decor and house indices, 14-17 upgrade centre indices,
    /// then the entity upgrade indices, then the farm records, then the decor records.
    /// </summary>
    private static string[] saveData;

    public Text savedGamesDialogText;
	
	/// <summary>
	/// Seconds accumulated since the last periodic report in Update.
	/// </summary>
	private float timeIndex;

    /// <summary>
    /// Carries the read-or-write choice from openSave to the SaveGameOpened callback, which
    /// receives no such argument.
    /// </summary>
    private static bool isSaving;

    /// <summary> Id of the money leaderboard </summary>
    private string leaderboardString = "MONEY_LEADERBOARD_ID";

    /// <summary> Id of the farm size leaderboard </summary>
    private string farmSizeString = "FARM_SIZE_LEADERBOARD_ID";

    void Start()
    {
        Instance = this;
        startUp();
    }

    /// <summary> Starts playGameSrevices with appropriate windows </summary>
    private void startUp()
    {
        // EnableSavedGames is what allows the SavedGame calls made later in openSave and
        // SaveGameOpened.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes PlayGamesPlatform the Social.Active platform, which is why the saved-game
        // code casts Social.Active to PlayGamesPlatform.
        PlayGamesPlatform.Activate();

        // login to PlayGameServices
        if (logInOnStart)
        {
            login();
        }
    }

    /// <summary> Is called after logging in </summary>
    private static void onStart()
    {
    }

    #region Login

    /// <summary> Logs in to playgameservices when not logged in </summary>
    public static void login()
    {
        // An already signed-in user is not asked to authenticate again.
        if (!isLoggedIn())
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    // The login button is refreshed only while it is still shown.
                    if (UIActivity.Instance.logInButton.IsActive())
                    {
                        UIActivity.Instance.manageLogInButton();
                    }

                    // A first-time player reads the cloud save so an existing save can be offered;
                    // a returning player writes the local state to the cloud instead.
                    if(OfflineActivity.isFirstTime)
                    {
                        openSave(false);
                    }
                    else
                    {
                        openSave(true);
                    }
                }
                else
                {
                    logInOnStart = false;
                }
            });
        }
    }

    /// <summary> Logs out of playservicesIfloggged in </summary>
    public static void logout()
    {
        if (isLoggedIn())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }
    #endregion

    #region Leaderboard, achievements
    /// <summary> Shows the leaderboards externally if logged in </summary>
    public static void showLeaderboards()
    {
        if (isLoggedIn())
        {
            Social.ShowLeaderboardUI();
        }
    }

    /// <summary> Shows the achievements externally if logged in </summary>
    public static void showAchievements()
    {
        if (isLoggedIn())
        {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary> Returns if user is logged in </summary>
    public static bool isLoggedIn()
    {
        return Social.localUser.authenticated;
    }

    #endregion

    void Update()
    {
		// The check resets to 0 instead of subtracting 25, so any overshoot past 25 seconds is
		// dropped; at 60 fps a report happens about every 1500 frames.
		timeIndex += Time.deltaTime;
        if(timeIndex >= 25)
        {
			timeIndex = 0;
            checkMoneyAchievements();
            checkTheEndAchievement();
            writeToLeaderboard();
        }
    }

    #region Achievements

    /// <summary> Check if any money achievement can be unlocked </summary>
    public static void checkMoneyAchievements()
    {
        // Each entry compares money with new Number(1, multipliers[i]); progress 100 completes the
        // achievement, and it is reported again on every cycle while the condition holds.
        for (int i = 0; i < Instance.moneyAchievements.Length; i++)
        {
            if(MainActivity.money.isGreaterOrEqualTo(new Number(1, Instance.multipliers[i])))
            {
                Social.ReportProgress(Instance.moneyAchievements[i],100, (bool success) => { } );
            }
        }
    }

    /// <summary> Check if an entity achievement can be unlocked </summary>
    public static void checkEntityAchievemens(int entityOrder)
    {
        // Counts farm objects whose entity has the given order; the report happens as soon as the
        // count reaches 25, and with fewer than 25 matches nothing is reported.
        int count = 0;
        foreach (FarmObject farmObject in MainActivity.farmObjects)
        {
            if(farmObject.entity.entityOrder == entityOrder)
            {
                count++;
            }

            if(count >= 25)
            {
                Social.ReportProgress(Instance.entityAchievements[entityOrder],100, (bool success) => { } );
                break;
            }
        }
    }

    public static void unlockGettingStarted()
    {
        Social.ReportProgress("GETTING_STARTED_ACHIEVEMENT_ID",100, (bool success) => { } );
    }

    public static void checkDecorAchievemens()
    {
        // count is the number of decor objects visited so far, so the first-decor report happens
        // on every pass through the loop, and the 25-decor report needs at least 25 entries and
        // then ends the loop.
        int count = 0;
        foreach (DecorObject decorObject in MainActivity.decorObjects)
        {
            count++;
            if (count >= 1)
            {
                Social.ReportProgress("FIRST_DECOR_ACHIEVEMENT_ID", 100, (bool success) => { });
            }

            if (count >= 25)
            {
                Social.ReportProgress("DECOR_25_ACHIEVEMENT_ID", 100, (bool success) => { });
                break;
            }
        }
    }

    public static void unlockSilloAchievement()
    {
        Social.ReportProgress("SILLO_ACHIEVEMENT_ID",100, (bool success) => { } );
    }

    public static void unlockMoveOutAchievement()
    {
        Social.ReportProgress("MOVE_OUT_ACHIEVEMENT_ID",100, (bool success) => { } );
    }

    public static void unlockChickenAchievement()
    {
        Social.ReportProgress("CHICKEN_ACHIEVEMENT_ID",100, (bool success) => { } );
    }

    public static void checkTheEndAchievement()
    {
        // Every crop, tree, bush and animal counts as unlocked only when each of the four indices
        // equals the size of its entity list.
        if (MainActivity.animalsIndex == EntityActivity.animals.Count && MainActivity.treesIndex == EntityActivity.trees.Count && MainActivity.bushesIndex == EntityActivity.bushes.Count && MainActivity.cropsIndex == EntityActivity.crops.Count)
        {
            Social.ReportProgress("THE_END_ACHIEVEMENT_ID",100, (bool success) => { } );
        }
    }
    #endregion

    private void writeToLeaderboard()
    {
        // Money is scored through toLong, and farm size is the number of placed farm objects.
        Social.ReportScore(MainActivity.money.toLong(), leaderboardString, (bool success) => { });
        Social.ReportScore(MainActivity.farmObjects.Count, farmSizeString, (bool success) => { });
    }

    #region Saved Games

    /// <summary> Opens a save </summary>
    /// <param name="saving">Saving or reading?</param>
    public static void openSave(bool saving)
    {
        // Calls while signed out do nothing, and isSaving keeps its previous value.
        if (isLoggedIn())
        {
            // Must be set before the open request, since the static SaveGameOpened callback reads
            // it when the request completes.
            isSaving = saving;
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("IdleFarmTycoon", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseMostRecentlySaved, SaveGameOpened);
        }
    }

    /// <summary> Overwrite data with cloud save </summary>
    private void overwriteWithCloudSave()
    {
        // A Number is stored as two fields, the value then its multiplier as an int, so money uses
        // 0-1 and total money 2-3.
        MainActivity.money = getNumber(0);
        MainActivity.totalMoney = getNumber(2);

        // Indices 4-8 follow the order in which SaveGameOpened writes them.
        MainActivity.cropsIndex = getInt(4);
        MainActivity.treesIndex = getInt(5);
        MainActivity.bushesIndex = getInt(6);
        MainActivity.animalsIndex = getInt(7);
        MainActivity.locationIndex = getInt(8);

        MainActivity.silloIndex = getInt(11);
        MainActivity.decorIndex = getInt(12);
        MainActivity.houseIndex = getInt(13);

        // The four upgrade centres sit at 14-17; each centre's amount, cost and scene object are
        // recomputed right after its index is restored.
        for (int i = 0; i < 4; i++)
        {
            MainActivity.upgradeCentres[i].upgradeIndex = getInt(14 + i);
            MainActivity.setUpgradeCentreAmount(i);
            MainActivity.setUpgradeCentreCost(i);
            MainActivity.Instance.setUpgradeCentreObject(i);
        }

        // startIndex is a read cursor that starts just past the fixed 18-field header.
        int startIndex = 14 + 4;

        // The loop lengths come from the counts just restored, so the cursor moves exactly as the
        // writer did; with cropsIndex 3 and treesIndex 2, crops read 18-20 and trees read 21-22.
        for (int i = 0; i < MainActivity.cropsIndex; i++)
        {
            EntityActivity.crops[i].upgradeIndex = getInt(startIndex);
            startIndex += 1;
        }

        for (int i = 0; i < MainActivity.treesIndex; i++)
        {
            EntityActivity.trees[i].upgradeIndex = getInt(startIndex);
            startIndex += 1;
        }

        for (int i = 0; i < MainActivity.bushesIndex; i++)
        {
            EntityActivity.bushes[i].upgradeIndex = getInt(startIndex);
            startIndex += 1;
        }

        for (int i = 0; i < MainActivity.animalsIndex; i++)
        {
            EntityActivity.animals[i].upgradeIndex = getInt(startIndex);
            startIndex += 1;
        }

        // Profits and upgrade costs are derived only after every entity upgrade index is loaded.
        EntityActivity.setAllEntitiesProfit();
        EntityActivity.setAllEntitiesUpgradeCost();
        // The farm and decor counts come from fixed header slots 9 and 10, not from the cursor.
        int farmSize = getInt(9);
        int decorSize = getInt(10);

        // Each farm record has five fields (x, z, upgradeIndex, entity name, entityOrder); a
        // record starting at 30 uses 30-34, and the next one starts at 35.
        for (int i = 0; i < farmSize; i++)
        {
            float xFarm = getFloat(startIndex);
            startIndex += 1;

            float zFarm = getFloat(startIndex);
            startIndex += 1;

            int upgradeIndex = getInt(startIndex);
            startIndex += 1;

            string entityName = getString(startIndex);
            startIndex += 1;

            int entityOrder = getInt(startIndex);
            startIndex += 1;

            Entity entity = null;
            GameObject entityObject = null;

           
            // The saved order decides which list is searched by name and how the object is built:
            // crops use their crop prefab, while trees and bushes use the stage prefab for the
            // saved upgrade index.
            if (entityOrder == Crop.getEntityOrder()) //Entitiy is a crop
            {
                entity = EntityActivity.crops.Find(Crop => Crop.name == entityName);
                entityObject = new GameObject();
                MainActivity.Instance.initiateCropFarm(entityObject, ((Crop)entity).cropPrefab);
            }
            else if (entityOrder == Tree.getEntityOrder()) //Entitiy is a tree
            {
                entity = EntityActivity.trees.Find(Tree => Tree.name == entityName);
                entityObject = new GameObject();
                MainActivity.Instance.initiateTreesFarm(entityObject, ((Tree)entity).treeStages[upgradeIndex]);
            }
            else if (entityOrder == Bush.getEntityOrder()) //Entitiy is a bush
            {
                entity = EntityActivity.bushes.Find(Bush => Bush.name == entityName);
                entityObject = new GameObject();
                MainActivity.Instance.initiateTreesFarm(entityObject, ((Bush)entity).bushStages[upgradeIndex]);
            }
            else if (entityOrder == Animal.getEntityOrder()) //Entitiy is a animal
            {
                entity = EntityActivity.animals.Find(Animal => Animal.name == entityName);

                Animal animal = (Animal)entity;
                // The animal farm base is instantiated at LevelManager.clickPosition and then
                // moved to the saved position a few lines below.
                entityObject = Instantiate(animal.getAnimalFarmBase().getFarmBase(), LevelManager.clickPosition, Quaternion.identity);
                MainActivity.Instance.initiateAnimalFarm(entityObject, animal);
            }

            // Only x and z were saved, so y is set to 0.
            Vector3 position = new Vector3(xFarm, 0, zFarm);
            entityObject.transform.position = position;
            entityObject.name = "farm" + i;

            // Registers the rebuilt object with MainActivity, which keeps the farm list that gets
            // saved and counted.
            MainActivity.addFarmObject(entityObject, position, upgradeIndex, entity);
        }

        // Each decor record has four fields (x, z, name, angle) plus a fifth, fenceIndex, only for
        // fences; the read condition must match the write condition in SaveGameOpened, or every
        // later field is read from the wrong position.
        for (int i = 0; i < decorSize; i++)
        {
            float xDecor = getFloat(startIndex);
            startIndex += 1;

            float zDecor = getFloat(startIndex);
            startIndex += 1;

            string decorName = getString(startIndex);
            startIndex += 1;

            int angle = getInt(startIndex);
            startIndex += 1;

            int fenceIndex = 0;
            if (decorName.Equals(EntityActivity.fence.name))
            {
                fenceIndex = getInt(startIndex);
                startIndex += 1;
            }

            Decor decor = EntityActivity.decors.Find(Decor => Decor.name == decorName);

            GameObject prefab = decor.decorPrefab;
            Vector3 decorPosition = new Vector3(xDecor, 0, zDecor);
            // The prefab's rotation is applied first and is then replaced by a rotation of angle
            // degrees around y.
            GameObject prefabClone = Instantiate(prefab, decorPosition, prefab.transform.rotation);
            prefabClone.transform.eulerAngles = new Vector3(0, angle, 0);
            prefabClone.name = "decor" + i;
            prefabClone.AddComponent<DecorObject>();
            MainActivity.addBoxCollider(prefabClone);
            // Rebuilt decor gets the same "Farm" tag that the rest of the game assigns to placed
            // decor.
            prefabClone.tag = "Farm";


            DecorObject decorObject = prefabClone.GetComponent<DecorObject>();
            MainActivity.decorObjects.Add(decorObject);

            decorObject.position = decorPosition;
            // index is the position of the record in the saved decor list.
            decorObject.index = i;
            decorObject.decor = decor;
            decorObject.angle = angle;

            // Fence index mapping: 0-1 use the straight fence turned 0 or 90 degrees, 2-5 use the
            // corner fence turned (fenceIndex-2)*90, so 4 gives 180, and 6 uses the crossing
            // fence; other values leave the prefab unchanged. These lines change the shared Decor
            // entry's prefab and that prefab's rotation, not the clone.
            if (decorObject.decor.name.Equals(EntityActivity.fence.name))
            {
                decorObject.fenceIndex = fenceIndex;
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

                // The clone's mesh is replaced by the shared mesh of the prefab currently held by
                // EntityActivity.fence.
                prefabClone.GetComponent<MeshFilter>().mesh = EntityActivity.fence.decorPrefab.GetComponent<MeshFilter>().sharedMesh;
            }
        }

        // Costs, profits and scene objects are recomputed once, after all farm and decor objects
        // are placed.
        MainActivity.setFarmCost();
        MainActivity.setBuyCost();
        MainActivity.setLocationsCost();
        MainActivity.setSilloCost();
        MainActivity.setTotalProfitsPerSecond();
        MainActivity.Instance.setSillos();
        MainActivity.setHouseCost();
        MainActivity.Instance.setHouseGameObject();
        MainActivity.Instance.setFlagObject();
    }

    /// <summary> Open save request complete </summary>
    private static void SaveGameOpened(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        // A failed open is ignored in both modes.
        if (status == SavedGameRequestStatus.Success)
        {
            if (isSaving)
            {
                // The order of fields appended here must match the indices used by
                // overwriteWithCloudSave and the get* helpers. Every field ends with '|', so
                // splitting the result gives one extra empty last element.
                string data = string.Empty;

                //write money
                data += MainActivity.money.getValue().ToString(CultureInfo.InvariantCulture) + "|";
                // The multiplier is stored as its int value, and getNumber casts it back.
                data += (int)MainActivity.money.getMultiplier() + "|";

                //write totalMoney
                data += MainActivity.totalMoney.getValue().ToString(CultureInfo.InvariantCulture) + "|";
                data += (int)MainActivity.totalMoney.getMultiplier() + "|";

                //write entity counts
                data += MainActivity.cropsIndex + "|";
                data += MainActivity.treesIndex + "|";
                data += MainActivity.bushesIndex + "|";
                data += MainActivity.animalsIndex + "|";
                data += MainActivity.locationIndex + "|";

                //write farm and decor count
                data += MainActivity.farmObjects.Count + "|";
                // The farm and decor counts fill slots 9 and 10 even though their records come
                // last, so the reader knows how many records to expect.
                data += MainActivity.decorObjects.Count + "|";

                //sillo decor and house upgrade indeces
                data += MainActivity.silloIndex + "|";
                data += MainActivity.decorIndex + "|";
                data += MainActivity.houseIndex + "|";

                //write upgradeCentre upgradeIndexes
                for (int i = 0; i < 4; i++)
                {
                    data += MainActivity.upgradeCentres[i].upgradeIndex + "|";
                }

                //write entity upgradeIndexes
                for (int i = 0; i < MainActivity.cropsIndex; i++)
                {
                    data += EntityActivity.crops[i].upgradeIndex + "|";
                }
                for (int i = 0; i < MainActivity.treesIndex; i++)
                {
                    data += EntityActivity.trees[i].upgradeIndex + "|";
                }
                for (int i = 0; i < MainActivity.bushesIndex; i++)
                {
                    data += EntityActivity.bushes[i].upgradeIndex + "|";
                }
                for (int i = 0; i < MainActivity.animalsIndex; i++)
                {
                    data += EntityActivity.animals[i].upgradeIndex + "|";
                }

                // Floats use InvariantCulture, so a locale decimal comma never appears, and
                // getFloat parses them the same way.
                for (int i = 0; i < MainActivity.farmObjects.Count; i++)
                {
                    data += MainActivity.farmObjects[i].position.x.ToString(CultureInfo.InvariantCulture) + "|";
                    data += MainActivity.farmObjects[i].position.z.ToString(CultureInfo.InvariantCulture) + "|";
                    data += MainActivity.farmObjects[i].upgradeIndex + "|";
                    data += MainActivity.farmObjects[i].entity.name + "|";
                    data += MainActivity.farmObjects[i].entity.entityOrder + "|";
                }
                for (int i = 0; i < MainActivity.decorObjects.Count; i++)
                {
                    data += MainActivity.decorObjects[i].position.x.ToString(CultureInfo.InvariantCulture) + "|";
                    data += MainActivity.decorObjects[i].position.z.ToString(CultureInfo.InvariantCulture) + "|";
                    data += MainActivity.decorObjects[i].decor.name + "|";
                    data += MainActivity.decorObjects[i].angle + "|";
                    // fenceIndex is written only for fences, matching the conditional read in
                    // overwriteWithCloudSave.
                    if (MainActivity.decorObjects[i].decor.name.Equals(EntityActivity.fence.name))
                    {
                        data += MainActivity.decorObjects[i].fenceIndex + "|";
                    }
                }

                // Encoded as ASCII and decoded the same way in SaveRead.
                byte[] dataToSave = System.Text.Encoding.ASCII.GetBytes(data);
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                // The description shown for the slot carries the local save time.
                SavedGameMetadataUpdate updatedMetadata = builder.WithUpdatedDescription("Save data - " + System.DateTime.Now.ToString()).Build();
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(meta, updatedMetadata, dataToSave, SavedUpdate);
            }
            else
            {
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(meta, SaveRead);
            }
        }
    }

    /// <summary> Load save from cloud </summary>
    private static void SaveRead(SavedGameRequestStatus status, byte[] data)
    {
        // A failed read is ignored, and any previous saveData is kept.
        if (status == SavedGameRequestStatus.Success)
        {
            string dataString = System.Text.Encoding.ASCII.GetString(data);
            string[] dataArray = dataString.Split('|');

            // Length 4 covers only the money and total money fields; positions after index 3 are
            // not checked here.
            if (dataArray.Length >= 4) // Check if the String is the right format
            {
                saveData = dataArray;
                // saveData is kept either way, but the dialog is offered only when the saved money
                // exceeds the current money.
                if (saveIsNewer())
                {
                    showSaveToUser();
                }
            }
            else // Save is not in the right format anymore
            {
                Debug.LogError("Not the right format...");
            }
        }
    }

    /// <summary> Save update complete </summary>
    private static void SavedUpdate(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
    }

    public static void checkForCouldSave()
    {

    }

    /// <summary>
    /// Runs as a coroutine, calling onStart after three seconds.
    /// </summary>
    public static IEnumerator waitOnStart()
    {
        yield return new WaitForSeconds(3);
        onStart();
    }

    #endregion

    #region DialogStuff

    /// <summary> Shows a save dialog </summary>
    public static void showSaveToUser()
    {
        // The dialog text reads saveData, so this runs only after SaveRead has filled it.
        UIActivity.Instance.openSavedGamesDialog();
        setSavedGamesDialogText();
    }

    /// <summary> Sets the savedGameDialog text </summary>
    public static void setSavedGamesDialogText()
    {
        // The placeholders "123" and "124" in the translation are replaced with the saved money
        // (fields 0-1) and the saved farm count (field 9).
        string translation = LanguageActivity.getString("a_save_game_is_available_containing_123_money,_and_124_farmland_stored");
        translation = translation.Replace("123", getNumber(0).ToString());
        translation = translation.Replace("124", getInt(9).ToString());
        Instance.savedGamesDialogText.text = translation;
    }

    #endregion

    #region OnLick functions

    /// <summary> Don't use the save data </summary>
    public void declineSaveClick()
    {
        // Declining leaves saveData in place and changes only the UI and tutorial state.
        UIActivity.Instance.closeSavedGamesDialog();
        stopTutorial();
    }

    /// <summary> Use the save data </summary>
    public void acceptSaveClick()
    {
        UIActivity.Instance.closeSavedGamesDialog();
        stopTutorial();
        // The tutorial is stopped and the dialog closed before the saved state is applied to the
        // scene.
        overwriteWithCloudSave();
    }

    /// <summary> Stops the tutorial if it is running </summary>
    private void stopTutorial()
    {
        // Disables the tutorial, then places the money dialog and main menu button in their closed
        // positions and animates them to their shown positions.
        TutorialActivity.shouldTutorial = false;
        TutorialActivity.Instance.parent.SetActive(false);
        UIActivity.setAnchoredPosition(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogClosed);
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogShowed, UIActivity.mainMenuSpeed, true));

        UIActivity.setAnchoredPosition(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonClosed);
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonShowed, UIActivity.mainMenuSpeed, true));
    }

    #endregion

    #region save stuff

    /// <summary>
    /// Only the money fields are compared; other progress does not count toward deciding that a
    /// save is newer.
    /// </summary>
    private static bool saveIsNewer()
    {
        Number number = getNumber(0);
        return number.isGreaterThen(MainActivity.money);
    }

    private static string getString(int index)
    {
        return saveData[index];
    }

    private static int getInt(int index)
    {
        // Any index past the end of saveData, or a field that is not an integer, throws.
        return int.Parse(saveData[index]);
    }

    private static float getFloat(int index)
    {
        // InvariantCulture matches the culture used when the floats were written.
        return float.Parse(saveData[index], CultureInfo.InvariantCulture);
    }

    private static bool getBool(int index)
    {
        // bool.Parse accepts "True" or "False" in any letter case and throws on anything else.
        return bool.Parse(saveData[index]);
    }

    /// <summary>
    /// Reads the value at index and the multiplier at index + 1; fields "1.5" and "3" give new
    /// Number(1.5, (Number.Multiplier)3).
    /// </summary>
    private static Number getNumber(int index)
    {
        float value = getFloat(index);
        Number.Multiplier multiplier = (Number.Multiplier)getInt(index + 1);

        return new Number(value, multiplier);
    }

    /// <summary>
    /// Uses the same four-field threshold as SaveRead, so it confirms only that a save with at
    /// least the money fields was read.
    /// </summary>
    public static bool saveDataValid()
    {
        if(saveData == null)
        {
            return false;
        } 
        else if(saveData.Length < 4)
        {
            return false;
        }

        return true;
    }

    #endregion
}
