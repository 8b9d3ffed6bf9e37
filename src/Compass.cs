/*
 * Slides a compass panel into view when the viewed spot is far from the house, with its arrow
 * turned by the house-to-view heading. Twice a second, Update offsets the camera position by
 * MainActivity.deltaCameraPosition. Past 10 units from the house it turns the arrow and shows the
 * panel; within 10 units it hides the panel. UIActivity flags block sliding while panels move or a
 * farm is viewed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Compass : MonoBehaviour {
    Quaternion targetDirection;
    Vector3 targetPosition;

    public RectTransform arrow;
    public Transform house;

    public static GameObject compass;

    Vector3 northDirection = new Vector3(0, 0, 45);

    /// <summary>
    /// time accumulates frame time until it reaches checkInterval, in seconds.
    /// </summary>
    float time = 0, checkInterval = 0.5f;

    public static Compass Instance;

    void Awake() {
        Instance = this;
        // The panel that slides is the arrow's parent. Storing it in Awake means it is set before
        // any Update reads it.
        compass = arrow.gameObject.transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update() {
        time += Time.deltaTime;
        if (time >= checkInterval) {
            time = 0;
            targetPosition = Camera.main.transform.position + MainActivity.deltaCameraPosition;
            if (Vector3.Distance(targetPosition, house.position) > 10) {
                changeArrowDirection();
                if (!compass.activeSelf && !UIActivity.movingRectTransform && !UIActivity.viewingFarm && !UIActivity.focussingFarm) {
                    showCompass();
                }
            } else {
                if (compass.activeSelf && !UIActivity.movingRectTransform) {
                    closeCompass();
                }
            }
        }
    }

    public void showCompass() {
        StartCoroutine(UIActivity.moveRectTransform(compass, UIActivity.compassShowed, UIActivity.movingCompassSpeed, true));
    }

    public void closeCompass() {
        StartCoroutine(UIActivity.moveRectTransform(compass, UIActivity.compassClosed, UIActivity.movingCompassSpeed, false));
    }

    public void onCompassButton() {
        if (!UIActivity.focussingFarm && !UIActivity.viewingFarm) {
            UIActivity.Instance.playClickSound();
            // The camera goes to the negated offset, so camera position plus deltaCameraPosition
            // lands on the world origin.
            StartCoroutine(MainActivity.moveGameObject(Camera.main.gameObject, Vector3.zero - MainActivity.deltaCameraPosition));
        }
    }

    void changeArrowDirection() {
        Vector3 targetDeltaPos = targetPosition - house.position;
        this.targetDirection = Quaternion.LookRotation(targetDeltaPos);
        // Moving the negated y component into z and clearing x and y turns the heading into a roll
        // about the screen axis. northDirection then adds a fixed 45 degree roll.
        this.targetDirection.z = -this.targetDirection.y;
        this.targetDirection.x = 0f;
        this.targetDirection.y = 0f;
        arrow.localRotation = (this.targetDirection) * Quaternion.Euler(northDirection);
    }
}
