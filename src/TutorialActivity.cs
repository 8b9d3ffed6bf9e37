/*
 * Runs the first-start tutorial. It reads from PlayerPrefs whether the tutorial is still due,
 * hides the main menu and money dialogs, and shows the first dialog after half a second. The
 * dialog buttons step through the stages with coroutines: a camera move then the second dialog,
 * the menu button sliding in, and the third dialog started from elsewhere through waitOnThird.
 * Finishing it brings the menus back and shows an upgrade hint for eight seconds. While the
 * tutorial runs, Update pulses the buttons the player should tap. While the hint is visible,
 * Update keeps it over the world point stored in upgradeTextPosition.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialActivity : MonoBehaviour {

    /// <summary>
    /// Overwritten in Start from PlayerPrefs. The default of 1 means a player with no saved value
    /// sees the tutorial.
    /// </summary>
    public static bool shouldTutorial = true;
    public GameObject firstDialog;
    public GameObject secondDialog;
    public GameObject thirdDialog;
    public GameObject parent;
    public GameObject upgradeText;

    public GameObject mainMenuButton;

    public static TutorialActivity Instance;
	// Use this for initialization
	void Awake ()
    {
        Instance = this;
	}

    /// <summary>
    /// World position the upgrade hint follows. It is shared statically and read every frame while
    /// the hint is active.
    /// </summary>
    public static Vector3 upgradeTextPosition;

    void Start ()
    {
        shouldTutorial = OfflineActivity.intToBool(PlayerPrefs.GetInt("shouldTutorial", 1));
        startUp();
    }

    /// <summary>
    /// All three dialogs are hidden first, so startUp can be called again and show only the first
    /// stage.
    /// </summary>
    public void startUp()
    {
        firstDialog.SetActive(false);
        secondDialog.SetActive(false);
        thirdDialog.SetActive(false);
        if (shouldTutorial)
        {
            UIActivity.Instance.mainMenuButton.SetActive(false);
            UIActivity.Instance.moneyDialog.SetActive(false);
            parent.SetActive(true);
            StartCoroutine(waitOnStartUp());
            MainActivity.Instance.startMusic();
        }
    }
    /// <summary>
    /// The UIActivity.scalingButton flag keeps a second pulse coroutine from starting while one is
    /// running, so only one button pulses at a time.
    /// </summary>
    void Update()
    {
        if (upgradeText.activeSelf)
        {
            setUpgradeTextPosition();
        }
        if (shouldTutorial)
        {
            if (mainMenuButton.activeInHierarchy)
            {
                if (UIActivity.scalingButton != true)
                {
                    StartCoroutine(UIActivity.scaleButton(mainMenuButton, 4f, 1.1f));
                }
            }
            if (BuildList.Instance != null)
            {
                // Throws if the build list has no "entity0" child with a "Button" child.
                if (BuildList.Instance.gameObject.transform.Find("entity0").Find("Button").gameObject.activeInHierarchy)
                {
                    if (UIActivity.scalingButton != true)
                    {
                        StartCoroutine(UIActivity.scaleButton(BuildList.Instance.gameObject.transform.Find("entity0").Find("Button").gameObject, 4f, 1.1f));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The main menu button is hidden again after the wait, in case something reactivated it during
    /// the first half second.
    /// </summary>
    IEnumerator waitOnStartUp()
    {
        yield return new WaitForSeconds(0.5f);
        startTutorial();
        UIActivity.Instance.mainMenuButton.SetActive(false);
    }

    void startTutorial()
    {
        // Skipped when another scale animation is running, which leaves the first dialog hidden.
        if (UIActivity.scalingRectTransform != true) {
            StartCoroutine(UIActivity.scaleRectTransform(firstDialog, true));
        }
    }

    public void toSecondStageButton()
    {
        StartCoroutine(UIActivity.scaleRectTransform(firstDialog, false));
        // Moves the camera to (-1, 0, 4) and keeps the current field of view. The 1.8 s wait in
        // waitOnMoving lets the second dialog appear after the move.
        StartCoroutine(MainActivity.setCameraPosition(new Vector3(-1f, 0f, 4f), Camera.main.fieldOfView, true, true, 0.2f, 1f));
        StartCoroutine(waitOnMoving());
    }

    IEnumerator waitOnMoving()
    {
        yield return new WaitForSeconds(1.8f);
        StartCoroutine(UIActivity.scaleRectTransform(secondDialog, true));
    }

    public void onSecondButtonClick()
    {
        StartCoroutine(UIActivity.scaleRectTransform(secondDialog, false));
        // Slides the main menu button to its shown position so the player can tap it next.
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonShowed, 1f, true));
    }

    public IEnumerator waitOnThird()
    {
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(UIActivity.scaleRectTransform(thirdDialog, true));
    }

    /// <summary>
    /// Clearing shouldTutorial stops the button pulsing in Update. The money dialog is snapped to
    /// its closed position first so it slides in from there.
    /// </summary>
    public void onThirdButtonClick()
    {
        shouldTutorial = false;
        StartCoroutine(UIActivity.scaleRectTransform(thirdDialog, false));
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonShowed, UIActivity.mainMenuSpeed, true));
        UIActivity.setAnchoredPosition(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogClosed);
        StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.moneyDialog, UIActivity.moneyDialogShowed, UIActivity.mainMenuSpeed, true));
        StartCoroutine(startUpgrade());
    }

    /// <summary>
    /// The hint appears 1 s after the final dialog closes and is hidden 8 s after that.
    /// </summary>
    IEnumerator startUpgrade()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(UIActivity.scaleRectTransform(upgradeText, true));
        StartCoroutine(finishUpgrade());
    }

    IEnumerator finishUpgrade()
    {
        yield return new WaitForSeconds(8f);
        StartCoroutine(UIActivity.scaleRectTransform(upgradeText, false));
    }

    /// <summary>
    /// Turns a world point into a position on the canvas, measured from its centre. For example, a
    /// viewport point of (0.75, 0.5) on an 800×600 canvas gives (0.75·800 − 400, 0.5·600 − 300) =
    /// (200, 0).
    /// </summary>
    void setUpgradeTextPosition()
    {
        RectTransform upgradeRect = upgradeText.GetComponent<RectTransform>();

        RectTransform CanvasRect = GameObject.Find("BackgroundCanvas").GetComponent<RectTransform>();

        // Offsets the tracked point by 0.6 on x and z before projecting it, so the hint does not
        // sit exactly on the stored position.
        Vector2 ViewportPosition = Camera.main.WorldToViewportPoint(upgradeTextPosition + new Vector3(0.6f, 0f, 0.6f));
        Vector2 WorldObject_ScreenPosition = new Vector2(((ViewportPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), ((ViewportPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));

        upgradeRect.anchoredPosition = WorldObject_ScreenPosition;
    }
    
}
