/*
 * Drives one animal through an endless loop of coroutines: setNewAngle turns it, walk moves it,
 * pause holds it, and each one starts the next when it finishes. The motion for each frame is
 * passed to the Animal's walk and pause methods, which act on the shared transform and
 * CharacterController. Speed, walk time and pause time are drawn from the ranges in the Animal's
 * AnimalMovement. Separately, Update checks every three seconds whether the animal is still near
 * some active animal farm, and if it is not, moves it back to its parent's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalController : MonoBehaviour {
	private float speed;
	private float angle;
	/// <summary>
	/// Widest turn in degrees, so each new target heading lies within 175 degrees either side of
	/// the previous target.
	/// </summary>
	private float maxAngle = 175f;
	private Vector3 targetRotation;
	private float touchingFarmIndex;
	private float walkTime;
	private float pauseTime;
	private float walkTimeCounter;
	private float pauseTimeCounter;
	public Animal animal;
	private CharacterController charController;
	private float time;
	private bool shouldResetPosition;
	private Transform parentTransform;
	/// <summary>
	/// Horizontal distances to each active animal farm, rebuilt on every check.
	/// </summary>
	private List<float> distances = new List<float>() ;

	/// <summary>
	/// Cached before Start runs, so that begin can use them; the parent's position is both the
	/// reset spot and, for some animals, the centre they orbit.
	/// </summary>
	private void Awake() {
		parentTransform = transform.parent;
		charController = GetComponent<CharacterController>();
	}

	private void Start() {
		begin();
	}

	/// <summary>
	/// Starts the cycle at the turn step; calling it again while a cycle runs starts a second chain
	/// of coroutines beside the first.
	/// </summary>
	public void begin() {
		setNewPauseTime();
		setNewWalkTime();
		StartCoroutine(setNewAngle());
	}

	/// <summary>
	/// Each frame the counter grows by the frame time, and the step passed on is speed times frame
	/// time times 0.01; for example, speed 50 at 0.02 s per frame gives a step of 0.01. The counter
	/// also sets the bob phase, and it is reset before pause so the next walk starts at zero.
	/// </summary>
	private IEnumerator walk() {
		while (walkTimeCounter < walkTime) {
			walkTimeCounter += Time.deltaTime;
			animal.walk(charController, transform, speed * Time.deltaTime * 0.01f, walkTimeCounter, parentTransform);
			yield return null;
		}
		
		walkTimeCounter = 0;
		StartCoroutine(pause());
	}
	
	private IEnumerator pause() {
		int index = Random.Range(0, 3);
		
		while (pauseTimeCounter < pauseTime) {
			pauseTimeCounter += Time.deltaTime;
			animal.pause(charController, transform, speed * Time.deltaTime * 0.01f, pauseTimeCounter, parentTransform);
			yield return null;
		}
		
		pauseTimeCounter = 0 ;
		setNewPauseTime();
		StartCoroutine(setNewAngle());
	}

	private IEnumerator setNewAngle() {
		// If either pause bound is zero, the turn is skipped and walking follows at once.
		if (getMinPauseTime() != 0 && getMaxPauseTime() != 0) {
			float min = angle - maxAngle;
			float max = angle + maxAngle;
			angle = Random.Range(min, max);
			float progress = 0f;
			float beginAngle = transform.eulerAngles.y;
			// Local turn rate: progress rises by frame time times this value, so a turn lasts
			// between about 0.33 and 2 seconds.
			float speed = Random.Range(0.5f, 3f);
			
			while (progress < 1f) {
				transform.eulerAngles = new Vector3(0f, Mathf.LerpAngle(beginAngle, angle, progress), 0f);
				progress += Time.deltaTime * speed;
				yield return null;
			}
		}
		
		setNewWalkTime();
		setNewSpeed();
		StartCoroutine(walk());
	}

	private void setNewPauseTime() {
		pauseTime = Random.Range(getMinPauseTime(), getMaxPauseTime());
	}

	private void setNewWalkTime() {
		walkTime = Random.Range(getMinWalkTime(), getMaxWalkTime());
	}

	private void setNewSpeed() {
		speed = Random.Range(getMinSpeed(), getMaxSpeed());
	}

	private void Update() {
		// Only animals whose Animal asks for it are checked.
		if (animal.getShouldCheckDis()) {
			time += Time.deltaTime;

			// Time accumulates across frames, so the check runs about every three seconds rather
			// than every frame.
			if (time >= 3f) {
				time = 0;
				distances.Clear();
				shouldResetPosition = true;
			
				// The animal stays put if it is within its maximum distance of at least one active
				// farm whose entity is an Animal; distance is measured in the XZ plane, so height
				// is ignored.
				for (int i = 0; i < MainActivity.farmObjects.Count; i++) {
					if (MainActivity.farmObjects[i].entity is Animal && MainActivity.farmObjects[i].gameObject.activeSelf) {
						float distance = Vector3.Distance(new Vector3(MainActivity.farmObjects[i].position.x, 0, MainActivity.farmObjects[i].position.z), new Vector3(transform.position.x, 0, transform.position.z));
						distances.Add(distance);
					
						if (distance < animal.getMaxDistance()) {
							shouldResetPosition = false;
						}
					}
				}
			
				// With no farm objects at all, nothing is reset; otherwise the animal is placed at
				// its parent's position, lifted by its configured height.
				if (shouldResetPosition && MainActivity.farmObjects.Count > 0) {
					transform.position = transform.parent.transform.position + new Vector3(0, animal.getGameObjectHeight(), 0);
				}
			}
		}
	}

	private float getJumpHeight() {
		return animal.getAnimalMovement().jumpHeight;
	}

	private float getJumpFrequency() {
		return animal.getAnimalMovement().jumpFrequency;
	}

	private float getMinSpeed() {
		return animal.getAnimalMovement().minSpeed;
	}

	private float getMaxSpeed() {
		return animal.getAnimalMovement().maxSpeed;
	}

	private float getMinWalkTime() {
		return animal.getAnimalMovement().minWalkTime;
	}

	private float getMaxWalkTime() {
		return animal.getAnimalMovement().maxWalkTime;
	}

	private float getMinPauseTime() {
		return animal.getAnimalMovement().minPauseTime;
	}

	private float getMaxPauseTime() {
		return animal.getAnimalMovement().maxPauseTime;
	}

	private float getMinHeight() {
		return animal.getAnimalMovement().minHeight;
	}

	private float getMaxHeight() {
		return animal.getAnimalMovement().maxHeight;
	}
}
