/*
 * Drives the on-screen menus: static coroutines slide, scale, rotate, pulse and shake UI objects,
 * and the instance handlers open and close the main menu, the more dialog, the reset flow, several
 * pop-up dialogs and the farm menu. A newer animation of the same kind on the same object cancels
 * an older one through a per-object counter. Public flags such as buildingFarm, viewingFarm and
 * viewingMainMenu record the screen's mode for other classes. Handlers usually play a click sound,
 * toggle the blur behind a dialog and start the matching animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIActivity : MonoBehaviour
{
	public static UIActivity Instance;

	/// <summary>
	/// Set when an animation of that kind starts and cleared only by one that runs to its end; a
	/// cancelled animation leaves it set.
	/// </summary>
	public static bool movingRectTransform, scalingRectTransform, scalingButton;
	public static bool buildingFarm, viewingFarm, focussingFarm, viewingMainMenu, viewingMoreDialog, showWelcomeBackDialog;

	/// <summary>
	/// Each pair holds a panel's on-screen and off-screen anchored positions that moveRectTransform
	/// slides between.
	/// </summary>
	public static Vector2 compassShowed = new Vector2(-120, -320), compassClosed = new Vector2(240, -320);
	public static Vector2 giftIconShowed = new Vector2(120, -320), giftIconClosed = new Vector2(-240, -320);
	public static Vector2 giftButtonShowed = new Vector2(160, -470), giftButtonClosed = new Vector2(-360, -470);
	public static Vector2 moneyDialogShowed = new Vector2(0, -90), moneyDialogClosed = new Vector2(0, 220);
	public static Vector2 mainMenuShowed = new Vector2(0, 0), mainMenuClosed = new Vector2(0, -2000);
	public static Vector2 mainMenuButtonShowed = new Vector2(0, 160), mainMenuButtonClosed = new Vector2(0, -320);
	public static Vector2 newCropMenuShowed = new Vector2(0, 0), newCropMenuClosed = new Vector2(0, -2000);
	public static Vector2 welcomeBackMenuShowed = new Vector2(0, 0), welcomeBackMenuClosed = new Vector2(0, 2000);
	public static Vector2 addMoneyDialogShowed = new Vector2(0, -230), addMoneyDialogClosed = new Vector2(0, 220);
	/// <summary>
	/// mainMenuSpeed 2.5 makes a slide take 0.2 seconds, since moveRectTransform doubles the speed.
	/// </summary>
	public static float mainMenuSpeed = 2.5f, movingCompassSpeed = 2f;

	public static string[] settingsTitles = new string[5];
	static int settingsPage, menuPage;
	/// <summary>
	/// Latest animation id per object and kind, with 'm' move, 's' scale, 'r' rotate and 'b' button
	/// pulse.
	/// </summary>
	static Dictionary<(GameObject, char), int> animations = new Dictionary<(GameObject, char), int>();
	/// <summary>
	/// Buttons mid-shake; a new shake on one of them is ignored.
	/// </summary>
	static List<GameObject> shaking = new List<GameObject>();

	public GameObject mainMenu, mainMenuButton, moneyDialog, addMoneyDialog, blur;
	public GameObject confirmFarmPositionDialog, rotateDialog, objectDialog, deleteDialog;
	public GameObject welcomeBackDialog, newCropDialog, moreDialog, resetDialog, locationsDialog, savedGamesDialog, rateDialog;
	public GameObject[] pages, menuButtons, settingsPages;
	public Text buildPageTitle, upgradePageTitle, newCropDialogTitle, settingsTitle;
	public Button logInButton;
	public RectTransform languageMarker;
	public RectTransform[] languageButtons;
	public AudioClip clickSound, disabledClickSound, swipeSound, selectingFarmSound;

	void Awake()
	{
		Instance = this;
	}

	#region Animations

	static int startAnimation(GameObject go, char kind)
	{
		int id;
		// A missing key leaves id at 0, so the first animation of an object and kind gets 1.
		animations.TryGetValue((go, kind), out id);
		animations[(go, kind)] = ++id;
		return id;
	}

	/// <summary>
	/// An older coroutine sees a larger stored id and stops.
	/// </summary>
	static bool isCurrent(GameObject go, char kind, int id)
	{
		return animations[(go, kind)] == id;
	}

	static float ease(float t)
	{
		// Ease-out, fast at first and slow at the end: t 0.5 gives 0.75.
		return 1f - (1f - t) * (1f - t);
	}

	public static IEnumerator moveRectTransform(GameObject go, Vector2 target, float speed, bool activeAtEnd = true)
	{
		// Starts from wherever the object is now, so a move that cancels another continues
		// smoothly from its position.
		return moveRectTransform(go, go.GetComponent<RectTransform>().anchoredPosition, target, speed, activeAtEnd);
	}

	public static IEnumerator moveRectTransform(GameObject go, Vector2 from, Vector2 to, float speed, bool activeAtEnd)
	{
		int id = startAnimation(go, 'm');
		RectTransform rect = go.GetComponent<RectTransform>();
		movingRectTransform = true;
		// Showing activates first so the slide is seen; hiding keeps the object active until it
		// arrives and then deactivates it.
		if (activeAtEnd)
			go.SetActive(true);
		// t grows by speed × 2 per second: at 2.5 it reaches 1 after 0.2 seconds.
		for (float t = 0; t < 1f; t += Time.deltaTime * speed * 2f)
		{
			rect.anchoredPosition = Vector2.Lerp(from, to, ease(t));
			yield return null;
			// Checked after each yield, so a newer move on the same object takes over and the
			// older one exits without snapping to its target.
			if (!isCurrent(go, 'm', id))
				yield break;
		}
		rect.anchoredPosition = to;
		go.SetActive(activeAtEnd);
		movingRectTransform = false;
	}

	public static IEnumerator scaleRectTransform(GameObject go, bool show)
	{
		int id = startAnimation(go, 's');
		scalingRectTransform = true;
		if (show)
		{
			// Showing always pops from zero; hiding shrinks from the current scale.
			go.transform.localScale = Vector3.zero;
			go.SetActive(true);
		}
		float from = go.transform.localScale.x, to = show ? 1f : 0f;
		// A fixed rate of 4 per second, so a quarter of a second.
		for (float t = 0; t < 1f; t += Time.deltaTime * 4f)
		{
			go.transform.localScale = Vector3.one * Mathf.Lerp(from, to, ease(t));
			yield return null;
			if (!isCurrent(go, 's', id))
				yield break;
		}
		// Ends at full scale even when hiding; the hidden object is then deactivated.
		go.transform.localScale = Vector3.one;
		if (!show)
			go.SetActive(false);
		scalingRectTransform = false;
	}

	public static IEnumerator rotateRectTransform(GameObject go, float angle, float speed, bool activeAtEnd)
	{
		int id = startAnimation(go, 'r');
		if (activeAtEnd)
			go.SetActive(true);
		float from = go.transform.eulerAngles.z;
		for (float t = 0; t < 1f; t += Time.deltaTime * speed * 2f)
		{
			// LerpAngle takes the shorter way round, so 350 to 10 turns 20 degrees, not 340.
			go.transform.eulerAngles = new Vector3(0f, 0f, Mathf.LerpAngle(from, angle, ease(t)));
			yield return null;
			if (!isCurrent(go, 'r', id))
				yield break;
		}
		go.transform.eulerAngles = new Vector3(0f, 0f, angle);
		go.SetActive(activeAtEnd);
	}

	public static IEnumerator scaleButton(GameObject go)
	{
		return scaleButton(go, 3.5f, 1.2f);
	}

	public static IEnumerator scaleButton(GameObject go, float speed, float size)
	{
		int id = startAnimation(go, 'b');
		scalingButton = true;
		for (float t = 0; t < 1f; t += Time.deltaTime * speed)
		{
			// A sine pulse up to size and back; the defaults 3.5 and 1.2 give a 20 percent bump
			// over about 0.29 seconds.
			go.transform.localScale = Vector3.one * (1f + (size - 1f) * Mathf.Sin(t * Mathf.PI));
			yield return null;
			if (!isCurrent(go, 'b', id))
				yield break;
		}
		go.transform.localScale = Vector3.one;
		scalingButton = false;
	}

	public static IEnumerator shakeButton(GameObject go)
	{
		return shakeButton(go, 3);
	}

	public static IEnumerator shakeButton(GameObject go, int count)
	{
		// A second shake while one runs is dropped, so the start position captured below stays the
		// button's real rest position.
		if (shaking.Contains(go))
			yield break;
		shaking.Add(go);
		RectTransform rect = go.GetComponent<RectTransform>();
		Vector2 start = rect.anchoredPosition;
		// Lasts count × 0.08 seconds, 0.24 for the default 3, swinging 12 units at 12.5 cycles per
		// second.
		for (float t = 0; t < count * 0.08f; t += Time.deltaTime)
		{
			rect.anchoredPosition = start + new Vector2(Mathf.Sin(t * Mathf.PI * 25f) * 12f, 0f);
			yield return null;
		}
		rect.anchoredPosition = start;
		shaking.Remove(go);
	}

	public static void rewidthRectTransform(GameObject go, float width)
	{
		RectTransform rect = go.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
	}

	public static void setAnchoredPosition(GameObject go, Vector2 position)
	{
		go.GetComponent<RectTransform>().anchoredPosition = position;
	}

	public static void setImageColorAlpha(GameObject go, float alpha)
	{
		Image image = go.GetComponent<Image>();
		Color color = image.color;
		color.a = alpha;
		image.color = color;
	}

	public static void checkButton(GameObject button, Number cost)
	{
		// index 0 against max 1 always passes, so only the cost decides.
		checkButton(button, cost, 0, 1);
	}

	public static void checkButton(GameObject button, Number cost, int index, int max)
	{
		// Full alpha when affordable and below the max, half alpha otherwise; a button at its last
		// level stays dimmed however much money there is.
		setImageColorAlpha(button, MainActivity.money.isGreaterOrEqualTo(cost) && index < max ? 1f : 0.5f);
	}

	#endregion

	#region Sounds and blur

	void playSound(AudioClip clip)
	{
		// Goes through MainActivity's audioSource, whose volume onSoundToggle sets to 0 or 1.
		MainActivity.Instance.audioSource.PlayOneShot(clip);
	}

	public void playClickSound()
	{
		playSound(clickSound);
	}

	public void playDisabledClickSound()
	{
		playSound(disabledClickSound);
	}

	public void playSwipeSound()
	{
		playSound(swipeSound);
	}

	public void playSelectingFarmSound()
	{
		playSound(selectingFarmSound);
	}

	public void enableBlur()
	{
		blur.SetActive(true);
	}

	public void disableBlur()
	{
		blur.SetActive(false);
	}

	#endregion

	#region Main menu

	public void onMainMenuClick()
	{
		playClickSound();
		viewingMainMenu = true;
		StartCoroutine(moveRectTransform(mainMenu, mainMenuShowed, mainMenuSpeed, true));
		StartCoroutine(moveRectTransform(mainMenuButton, mainMenuButtonClosed, mainMenuSpeed, false));
		// Reopening returns to the last page viewed.
		onNewPageClick(menuPage);
	}

	public void onCloseMainMenuClick()
	{
		playClickSound();
		viewingMainMenu = false;
		StartCoroutine(moveRectTransform(mainMenu, mainMenuClosed, mainMenuSpeed, false));
		StartCoroutine(moveRectTransform(mainMenuButton, mainMenuButtonShowed, mainMenuSpeed, true));
	}

	public void onNewPageClick(int index)
	{
		menuPage = index;
		// pages and menuButtons are walked with one index, so they must be the same length.
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == index);
			setImageColorAlpha(menuButtons[i], i == index ? 1f : 0.5f);
		}
		StartCoroutine(checkPageButtons());
	}

	// Waits a frame so that a list woken by this activation has run its Start.
	IEnumerator checkPageButtons()
	{
		yield return null;
		MainActivity.Instance.checkButtons();
	}

	public void onBuildOrderClick(int order)
	{
		playClickSound();
		// The scroll position of the order being left is saved before switching, keyed by the old
		// order.
		BuildList.scrollablePositionY[BuildList.Instance.entityOrder] = BuildList.containerRectTransform.anchoredPosition.y;
		BuildList.Instance.entityOrder = order;
		BuildList.Instance.setItems();
	}

	public void onUpgradeOrderClick(int order)
	{
		playClickSound();
		// The same save-then-switch as the build list, but UpgradeList keeps its order in a
		// static.
		UpgradeList.scrollablePositionY[UpgradeList.entityOrder] = UpgradeList.containerRectTransform.anchoredPosition.y;
		UpgradeList.entityOrder = order;
		UpgradeList.Instance.setItems(false);
	}

	#endregion

	#region More dialog

	public static void setSettingsTitle()
	{
		Instance.settingsTitle.text = settingsTitles[settingsPage];
	}

	public void onMoreClick()
	{
		playClickSound();
		viewingMoreDialog = true;
		enableBlur();
		StartCoroutine(scaleRectTransform(moreDialog, true));
		onSettingsPageClick(settingsPage);
	}

	public void onCloseMoreClick()
	{
		playClickSound();
		viewingMoreDialog = false;
		disableBlur();
		StartCoroutine(scaleRectTransform(moreDialog, false));
	}

	public void onSettingsPageClick(int index)
	{
		settingsPage = index;
		for (int i = 0; i < settingsPages.Length; i++)
			settingsPages[i].SetActive(i == index);
		setSettingsTitle();
		// Page 0 restarts the stats if that dialog exists; page 1 relabels the login button.
		if (index == 0 && StatsDialog.Instance != null)
			StatsDialog.Instance.startUp();
		else if (index == 1)
			manageLogInButton();
	}

	public void manageLogInButton()
	{
		logInButton.transform.Find("Text").GetComponent<Text>().text = LanguageActivity.getString(GooglePlayServicesActivity.isLoggedIn() ? "sign_out" : "sign_in");
	}

	public void onLogInClick()
	{
		playClickSound();
		// Records the state after this click: true when logging in, false when logging out.
		GooglePlayServicesActivity.logInOnStart = !GooglePlayServicesActivity.isLoggedIn();
		if (GooglePlayServicesActivity.isLoggedIn())
			GooglePlayServicesActivity.logout();
		else
			GooglePlayServicesActivity.login();
		manageLogInButton();
	}

	public void onAchievementsClick()
	{
		playClickSound();
		GooglePlayServicesActivity.showAchievements();
	}

	public void onLeaderboardsClick()
	{
		playClickSound();
		GooglePlayServicesActivity.showLeaderboards();
	}

	public void setCurrentLanguage(int index)
	{
		languageMarker.anchoredPosition = languageButtons[index].anchoredPosition;
	}

	public IEnumerator setNewLanguage(int from, int to)
	{
		// The marker slides between the two buttons' positions and stays active.
		return moveRectTransform(languageMarker.gameObject, languageButtons[from].anchoredPosition, languageButtons[to].anchoredPosition, 3f, true);
	}

	public void onResetClick()
	{
		playClickSound();
		StartCoroutine(scaleRectTransform(resetDialog, true));
	}

	public void onResetCancelClick()
	{
		playClickSound();
		StartCoroutine(scaleRectTransform(resetDialog, false));
	}

	public void onResetConfirmClick()
	{
		playSwipeSound();
		// All saved preferences are erased, then the in-memory state the reset touches goes back
		// to its start: upgrade levels, tutorial, boost, menus and list scroll positions.
		PlayerPrefs.DeleteAll();
		for (int order = 0; order < 4; order++)
			foreach (Entity entity in EntityActivity.getEntityList(order))
				entity.upgradeIndex = 0;
		TutorialActivity.shouldTutorial = true;
		BoostActivity.boostTimeIndex = 0;
		BoostActivity.Instance.disableBoostIcon();

		resetDialog.SetActive(false);
		moreDialog.SetActive(false);
		mainMenu.SetActive(false);
		// The menu is snapped to its closed position so a later open slides in from there.
		setAnchoredPosition(mainMenu, mainMenuClosed);
		viewingMoreDialog = viewingMainMenu = false;
		disableBlur();

		menuPage = 0;
		UpgradeList.entityOrder = 0;
		// Fresh arrays of five zeros drop every saved scroll position.
		BuildList.scrollablePositionY = new float[5];
		UpgradeList.scrollablePositionY = new float[5];
		if (BuildList.Instance != null)
		{
			BuildList.Instance.entityOrder = 0;
			BuildList.Instance.setItems();
		}

		// Calls OfflineActivity's OnApplicationPause(false) through SendMessage, the same entry
		// Unity uses when the app resumes.
		OfflineActivity.Instance.SendMessage("OnApplicationPause", false);
		TutorialActivity.Instance.startUp();
		StartCoroutine(refreshLists());
	}

	IEnumerator refreshLists()
	{
		// Lists are rebuilt two frames later, after the reset calls above.
		yield return null;
		yield return null;
		if (BuildList.Instance != null)
			BuildList.Instance.setItems();
		if (UpgradeList.Instance != null)
			UpgradeList.Instance.setItems(false);
		if (DecorList.Instance != null)
			DecorList.Instance.setItems(false);
		if (SpecialBuildingsList.Instance != null)
			SpecialBuildingsList.Instance.setData();
		if (LocationsList.Instance != null)
			LocationsList.Instance.setItems();
		if (StatsDialog.Instance != null)
			StatsDialog.Instance.startUp();
	}

	#endregion

	#region Dialogs

	public void onLocationsClick()
	{
		playClickSound();
		// Checked before the dialog is activated, so checkButton runs here only when the dialog
		// already had an Instance.
		bool awake = LocationsDialog.Instance != null;
		enableBlur();
		StartCoroutine(scaleRectTransform(locationsDialog, true));
		if (awake)
			LocationsDialog.Instance.checkButton();
	}

	public void onCloseLocationsClick()
	{
		playClickSound();
		disableBlur();
		StartCoroutine(scaleRectTransform(locationsDialog, false));
	}

	public void openSavedGamesDialog()
	{
		enableBlur();
		StartCoroutine(scaleRectTransform(savedGamesDialog, true));
	}

	public void closeSavedGamesDialog()
	{
		disableBlur();
		StartCoroutine(scaleRectTransform(savedGamesDialog, false));
	}

	public void openRateDialog()
	{
		enableBlur();
		StartCoroutine(scaleRectTransform(rateDialog, true));
	}

	void closeRateDialog()
	{
		disableBlur();
		StartCoroutine(scaleRectTransform(rateDialog, false));
	}

	public void onRateClick()
	{
		playClickSound();
		Application.OpenURL(getAppLink());
		// Rating or declining stores 1 in stopShowingRateDialog; later only closes the dialog.
		MainActivity.stopShowingRateDialog = 1;
		closeRateDialog();
	}

	public void onRateLaterClick()
	{
		playClickSound();
		closeRateDialog();
	}

	public void onRateNeverClick()
	{
		playClickSound();
		MainActivity.stopShowingRateDialog = 1;
		closeRateDialog();
	}

	public void onCollectClick()
	{
		// Ignores clicks once the offline earnings have been collected or the dialog is not up.
		if (!showWelcomeBackDialog)
			return;
		playClickSound();
		showWelcomeBackDialog = false;
		StartCoroutine(moveRectTransform(welcomeBackDialog, welcomeBackMenuClosed, mainMenuSpeed, false));
		// Offline earnings are added as the dialog slides away, then the money panel and menu
		// button return.
		OfflineActivity.Instance.addProfits(OfflineActivity.offlineEarned);
		StartCoroutine(moveRectTransform(moneyDialog, moneyDialogShowed, mainMenuSpeed, true));
		StartCoroutine(moveRectTransform(mainMenuButton, mainMenuButtonShowed, mainMenuSpeed, true));
		disableBlur();
	}

	public void onRedoubleClick()
	{
		// The doubling ad is offered only while the welcome-back dialog is up, and it gets the
		// button the event system has selected.
		if (showWelcomeBackDialog)
			AdActivity.Instance.showDoubleAd(EventSystem.current.currentSelectedGameObject);
	}

	public void onCloseNewCropClick()
	{
		playClickSound();
		StartCoroutine(moveRectTransform(newCropDialog, newCropMenuClosed, mainMenuSpeed, false));
		disableBlur();
	}

	public static void shareText(string subject, string body)
	{
		// Subject and body are URL-escaped into a mailto link with no recipient.
		Application.OpenURL("mailto:?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
	}

	public static string getAppLink()
	{
		// The store page is built from the app's own identifier.
		return "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

	#endregion

	#region Farm menu

	public void onFarmMenuOpenClick(BlockObject blockObject)
	{
		viewingFarm = true;
		// blockObject is set before the four setters, which all read it.
		ObjectDialog.blockObject = blockObject;
		StartCoroutine(scaleRectTransform(objectDialog, true));
		ObjectDialog.Instance.setTitleText();
		ObjectDialog.Instance.setProfitsText();
		ObjectDialog.Instance.setButtonText();
		ObjectDialog.Instance.setCropData();

		// The main menu is only slid away when it is open, while the menu button and money panel
		// always leave.
		if (mainMenu.activeSelf)
		{
			viewingMainMenu = false;
			StartCoroutine(moveRectTransform(mainMenu, mainMenuClosed, mainMenuSpeed, false));
		}
		StartCoroutine(moveRectTransform(mainMenuButton, mainMenuButtonClosed, mainMenuSpeed, false));
		StartCoroutine(moveRectTransform(moneyDialog, moneyDialogClosed, mainMenuSpeed, false));
	}

	public void onFarmMenuExitClick()
	{
		viewingFarm = false;
		// Closing restores the money panel and menu button that opening moved away.
		StartCoroutine(scaleRectTransform(objectDialog, false));
		StartCoroutine(moveRectTransform(moneyDialog, moneyDialogShowed, mainMenuSpeed, true));
		StartCoroutine(moveRectTransform(mainMenuButton, mainMenuButtonShowed, mainMenuSpeed, true));
	}

	public void onDeleteClick()
	{
		playClickSound();
		StartCoroutine(scaleRectTransform(deleteDialog, true));
	}

	public void onDeleteCancelClick()
	{
		playClickSound();
		StartCoroutine(scaleRectTransform(deleteDialog, false));
	}

	public void onDeleteConfirmClick()
	{
		playSwipeSound();
		StartCoroutine(scaleRectTransform(deleteDialog, false));
		// The removal itself is left to LevelManager.
		LevelManager.Instance.onDeleteObject();
	}

	#endregion
}
