/*
 * Runs two timed rewards: a boost that sets the shared multiplier to 2 for 900 seconds, and a gift
 * icon offering a random sum for 20 seconds. While the gift dialog is closed, Update ticks both
 * countdowns once a second, refreshes their sliders and flashes the icons near the end. It also
 * rolls for new gift icons at intervals. Turning the boost on or off switches boostMultiplier and
 * asks MainActivity to recompute profits. Many fields are static so other classes can read the
 * multiplier, gift amount and dialog state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class BoostActivity : MonoBehaviour
{
	public static int showGiftTime = 20;
	public static float showGiftOnStartChance = 0.6f;
	public static float showGiftDefaultChance = 0.45f;
	/// <summary>
	/// This is the number of seconds between gift spawn rolls; each roll succeeds with
	/// showGiftDefaultChance.
	/// </summary>
	public static int showGiftIconInterval = 32;
	public static int giftActiveTime = 20;
	public static int boostTimeIndex;
	/// <summary>
	/// Counts how often the restart dialog has appeared. Being static, the count is kept across
	/// instances, and showRestartDialog stops at restartMax.
	/// </summary>
	public static int shouldDisplayRestartDialog = 0;
	public static Number giftAmount;
	public static bool giftDialogActive = false;
	public static int giftTimeIndex;
	public static int boostMultiplier = 1;
	/// <summary>
	/// These are the fractions of each reward's length at which its ending phase starts. For the
	/// boost, 0.03 of 900 is roughly the last 27 seconds; for a gift, 0.2 of 20 is the last 4
	/// seconds.
	/// </summary>
	private float endingBoostIndex = 0.03f;
	private float endingGiftIndex = 0.2f;
	public GameObject boostIcon;
	public GameObject restartDialog;
	public GameObject giftDialog;
	public GameObject giftIcon;
	public GameObject giftButton;
	public GameObject boostButton;
	public GameObject moneyDialog;
	private Image boostSlider;
	private Image giftSlider;
	public Text timeText;
	public Text boostText;
	private int restartMax = 3;
	/// <summary>
	/// One accumulator serves both countdowns. Its value of 1 lets the first tick fire on the first
	/// counted frame.
	/// </summary>
	private float timeIndex = 1f;
	public static BoostActivity Instance;
	private bool boostIsActive;
	private bool giftIsActive;
	private const int boostAmount = 900;
	private float nextGiftTimeIndex;

	// Use this for initialization
	void Start()
	{
		Instance = this;
		// Each icon needs a child named slider with an Image; its fill shows the time remaining.
		boostSlider = boostIcon.transform.Find ("slider").GetComponent<Image> ();
		giftSlider = giftIcon.transform.Find ("slider").GetComponent<Image> ();
		disableBoostIcon ();
		restartDialog.SetActive (false);
		giftDialog.SetActive (false);
		boostText.gameObject.SetActive (false);
		giftIcon.SetActive (false);
		giftButton.SetActive (false);
		UIActivity.setAnchoredPosition (giftButton, UIActivity.giftButtonClosed);
		UIActivity.setAnchoredPosition (giftIcon, UIActivity.giftIconClosed);
		if (giftButton.activeSelf)
			giftButton.SetActive (false);
		showGiftIconOnStart ();
	}

	void showGiftIconOnStart()
	{
		if (!TutorialActivity.shouldTutorial) {
			float rand = UnityEngine.Random.value;
			if (rand < showGiftOnStartChance)
				showGiftIcon ();
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (boostIsActive || giftIsActive) {
			if (!giftDialogActive) {
				timeIndex += Time.deltaTime;
				if (timeIndex >= 1f) {
					timeIndex = 0f;
					if (boostIsActive) {
						boostTimeIndex--;
						setBoostSlider ();
						int boostIndex = (int)(endingBoostIndex * boostAmount);
						if (boostTimeIndex == boostIndex) {
							StartCoroutine (UIActivity.scaleButton (boostIcon));
							showRestartDialog ();
						}
						// Ending the boost also closes the restart dialog that opened during the
						// ending phase.
						if (boostTimeIndex <= 0) {
							disableBoostIcon ();
							closeRestartDialog ();
						}
					}
					if (giftIsActive) {
						giftTimeIndex--;
						setGiftSlider ();
						int giftIndex = (int)(endingGiftIndex * giftActiveTime);
						if (giftTimeIndex == giftIndex) {
							StartCoroutine (UIActivity.scaleButton (giftIcon));
						}
						if (giftTimeIndex <= 0) {
							disableGiftIcon ();
						}
					}
				}
				if (boostIsActive && boostTimeIndex <= endingBoostIndex * boostAmount) {
					// Adding 0.2 to the absolute sine of 3t makes alpha swing between 0.2 and 1.2,
					// about one pulse per second.
					boostIcon.GetComponent<CanvasGroup> ().alpha = Mathf.Abs (Mathf.Sin (Time.time * 3f)) + 0.2f;
					restartDialog.transform.localScale = Vector3.one * (Mathf.Abs (Mathf.Sin (Time.time * 3f) * 0.06f) + 1f);
				}
				if (giftIsActive && giftTimeIndex <= endingGiftIndex * giftActiveTime) {
					UIActivity.setImageColorAlpha (giftIcon, Mathf.Abs (Mathf.Sin (Time.time * 3f)) + 0.2f);
				}
			}
		} 
		// The spawn timer runs only while no gift is showing and no tutorial is active, so a new
		// gift can appear only after the previous one ends.
		if (!giftIsActive && !TutorialActivity.shouldTutorial) {
			nextGiftTimeIndex += Time.deltaTime;
			if (nextGiftTimeIndex >= showGiftIconInterval) {
				nextGiftTimeIndex = 0f;
				float rand = UnityEngine.Random.value;
				if (rand < showGiftDefaultChance) {
					showGiftIcon ();
				}
			}
				
		}
	}

	void showRestartDialog()
	{
		if (shouldDisplayRestartDialog < restartMax)
		{
			restartDialog.transform.eulerAngles = new Vector3(0f, 0f, 90f);
			restartDialog.SetActive(true);
			StartCoroutine(UIActivity.rotateRectTransform(restartDialog, 0, 3f, true));
			if (shouldDisplayRestartDialog < restartMax)
				shouldDisplayRestartDialog++;
		}
	}

	void closeRestartDialog()
	{
		StartCoroutine(UIActivity.rotateRectTransform(restartDialog, 90, 3f, false));
	}

	void setBoostSlider ()
	{
		boostSlider.fillAmount = ((float)boostTimeIndex / boostAmount);

		// For example, with 125 seconds left, minutes is 2 and seconds is 125 − 120 = 5, shown as
		// 2:05.
		int minutes = Mathf.FloorToInt ((float)boostTimeIndex / 60);
		int seconds = Mathf.FloorToInt (boostTimeIndex - minutes * 60);
		string displayTime = string.Format ("{0:0}:{1:00}", minutes, seconds);
		timeText.text = displayTime;
	}
	void setGiftSlider ()
	{
		giftSlider.fillAmount = ((float)giftTimeIndex / giftActiveTime);
	}

	public void onStartBoostClick()
	{
		AdActivity.Instance.showBoostAd (boostButton);
	}

	public void onStartGiftClick()
	{
		showGiftDialog ();
	}

	public void disableBoostIcon()
	{
		boostIcon.SetActive(false);
		boostIsActive = false;
		// The multiplier is reset before disable2xDialog runs, so its profit recompute sees the
		// new value. showBoostIcon follows the same order with 2.
		boostMultiplier = 1;
		disable2xDialog ();
		timeIndex = 1f;
	}

	public void showBoostIcon()
	{
		boostIcon.SetActive(true);
		boostIsActive = true;
		// This restarts the full 900 seconds even if a boost is already running.
		boostTimeIndex = boostAmount;
		StartCoroutine(UIActivity.scaleButton(boostIcon));
		closeRestartDialog ();
		UIActivity.setImageColorAlpha(boostIcon, 1f);
		boostMultiplier = 2;
		show2xDialog ();
	}

	public void disableGiftIcon()
	{
		StartCoroutine(UIActivity.moveRectTransform(giftIcon, UIActivity.giftIconClosed, UIActivity.movingCompassSpeed, false));
		giftIsActive = false;
		if (giftButton.activeSelf)
			StartCoroutine (UIActivity.moveRectTransform (giftButton, UIActivity.giftButtonClosed, 2f, false));
	}

	public void showGiftIcon()
	{
		StartCoroutine(UIActivity.moveRectTransform(giftIcon, UIActivity.giftIconShowed, UIActivity.movingCompassSpeed, true));
		giftIsActive = true;
		giftTimeIndex = giftActiveTime;
		setGiftAmount ();
		setGiftButtonText ();
		setGiftDialogText ();
		StartCoroutine (UIActivity.moveRectTransform (giftButton, UIActivity.giftButtonShowed, 2f, true));
	}

	public void disableGiftDialog()
	{
		giftDialogActive = false;
		StartCoroutine(UIActivity.scaleRectTransform(giftDialog, false));
		UIActivity.Instance.disableBlur ();
	}

	public void showGiftDialog()
	{
		giftDialogActive = true;
		StartCoroutine(UIActivity.scaleRectTransform(giftDialog, true));
		UIActivity.Instance.enableBlur ();
	}

	void setGiftButtonText()
	{
		Text text = giftButton.transform.Find ("Text").GetComponent<Text> ();
		text.text = "+$" + giftAmount.ToString () + " gift";
	}

	void setGiftDialogText()
	{
		Text text = giftDialog.transform.Find ("MoneyText").GetComponent<Text> ();
		text.text = "$" + giftAmount.ToString ();
	}

	void setGiftAmount()
	{
		// The multiplier is drawn between 0.75 and 6 and rounded to two decimals, so 3.14159
		// becomes 3.14. A balance smaller than 200 is replaced by 200 first, so a low balance
		// still gets a gift based on 200.
		float rand = UnityEngine.Random.Range (0.75f, 6f);
		rand = Mathf.Round (rand * 100f) / 100f;
		Number moneyAmount = MainActivity.money;
		if (moneyAmount.isSmallerThen(Number.convertToNumber(200f)))
			moneyAmount = Number.convertToNumber(200f);
		giftAmount = moneyAmount.multiply(rand);
	}

	public void redeemGift()
	{
		AdActivity.Instance.showGiftAd (EventSystem.current.currentSelectedGameObject);
	}

	public void show2xDialog()
	{
		boostText.gameObject.SetActive (true);
		UIActivity.rewidthRectTransform (moneyDialog, 160);
		MainActivity.setTotalProfitsPerSecond ();
	}
	public void disable2xDialog()
	{
		boostText.gameObject.SetActive (false);
		UIActivity.rewidthRectTransform (moneyDialog, 70);
		MainActivity.setTotalProfitsPerSecond ();
	}
}
