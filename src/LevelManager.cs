/*
 * Turns single-touch input on the 3D scene into game actions. Update raycasts from the main camera
 * when a touch begins, to choose a placement spot on a "Plane" object while building. When a touch
 * ends, it opens a farm's dialog for a "Farm" hit or the special-building page for a "Sillo" hit;
 * touches over UI or during camera movement are ignored. The arrow object previews the item being
 * placed: the startSelectingPosition methods swap its mesh and materials, and onSelectingPosition
 * moves it to the rounded hit point and shows the confirm dialog. currentBlockObject keeps the
 * last tapped farm and is the target of onUpgradeFarm and onDeleteObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

	/// <summary>
	/// Filled by Update's raycasts and read by onPlane and onFarm, so those must run right after
	/// the raycast in the same frame.
	/// </summary>
	private RaycastHit hit;
	public static Vector3 clickPosition;
	public GameObject arrowObj;
	public static LevelManager Instance;

	public static BlockObject currentBlockObject;

	// For the depth of the arrow
	private GameObject maskDepthObject;

	public GameObject roadPrefab;

	public RectTransform specialBuildingScrollable;

	void Start()
	{
		maskDepthObject = arrowObj.transform.GetChild(0).gameObject;
		Instance = this;
		arrowObj.SetActive(false);
	}

	/// <summary>
	/// Raycasts every UI raycaster at the pointer position; any hit at all counts as over UI.
	/// </summary>
	public static bool IsPointerOverUIObject()
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		return results.Count > 0;
	}

	void Update()
	{

		// Plane raycast
		if (Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Reads Input.mousePosition, which Unity fills from the first touch while mouse
				// simulation for touches is on.
				Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(raycast, out hit))
				{
					if (!LevelManager.IsPointerOverUIObject() && !CameraScroll.isMoving)
					{
						if (hit.transform.tag == "Plane")
						{
							if (UIActivity.buildingFarm && !CameraScroll.isMoving)
							{
								onPlane();
							}
						}
					}
				}
			}
		}


		// Farm raycast
		if (Input.touchCount == 1)
		{
			// Farm and silo taps act on touch release, and only if the camera is not moving at
			// that point.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(raycast, out hit))
				{
					if (!LevelManager.IsPointerOverUIObject() && !CameraScroll.isMoving)
					{
						if (hit.transform.tag == "Farm")
						{
							if (!UIActivity.buildingFarm && !TutorialActivity.shouldTutorial && !CameraScroll.isMoving)
							{
								onFarm();
							}
						}
						else if (hit.transform.tag == "Sillo")
						{
							if (!UIActivity.buildingFarm && !UIActivity.movingRectTransform && !UIActivity.focussingFarm && !UIActivity.viewingFarm && !UIActivity.viewingMoreDialog && !TutorialActivity.shouldTutorial && !CameraScroll.isMoving)
							{
								// The silo's ListItem index selects where the special-building
								// page scrolls to.
								onSillo(hit.transform.GetComponent<ListItem>().index);
								StartCoroutine(MainActivity.setCameraPosition(hit.transform.position, Camera.main.fieldOfView, true, false, 1f, 2.5f));
							}
						}
					}
				}
			}
		}
	}

	private void onPlane()
	{
		// Rounding snaps the placement point to whole world units.
		clickPosition = new Vector3(Mathf.Round(hit.point.x), Mathf.Round(hit.point.y), Mathf.Round(hit.point.z));
		onSelectingPosition();
	}

	private void onFarm()
	{	
		// Opens the farm menu only when no other view is busy. While a farm is already shown,
		// tapping a different farm retargets the dialog and the camera, and tapping the same farm
		// does nothing.
		if (!UIActivity.focussingFarm && !UIActivity.viewingFarm && !UIActivity.movingRectTransform && !UIActivity.viewingMoreDialog)
		{
			UIActivity.viewingFarm = true;
			currentBlockObject = hit.transform.GetComponent<BlockObject>();
			UIActivity.Instance.onFarmMenuOpenClick(currentBlockObject);
			StartCoroutine(MainActivity.setCameraPosition(currentBlockObject.position, 15f, true, false, 0.3f, 3f));
			Compass.Instance.closeCompass();
		}
		else if (UIActivity.viewingFarm && currentBlockObject != hit.transform.GetComponent<BlockObject>())
		{
			currentBlockObject = hit.transform.GetComponent<BlockObject>();
			StartCoroutine(MainActivity.setCameraPosition(currentBlockObject.position, 17f, true, true, 0.3f, 3.5f));
			ObjectDialog.blockObject = currentBlockObject;
			ObjectDialog.Instance.setTitleText();
			ObjectDialog.Instance.setProfitsText();
			ObjectDialog.Instance.setButtonText();
			ObjectDialog.Instance.setCropData();
		}
	}

	private void onSillo(int index)
	{
		UIActivity.viewingMainMenu = true;
		if (!UIActivity.Instance.mainMenu.activeSelf)
		{
			StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenu, UIActivity.mainMenuShowed, 3.5f));
			StartCoroutine(UIActivity.moveRectTransform(UIActivity.Instance.mainMenuButton, UIActivity.mainMenuButtonClosed, UIActivity.mainMenuSpeed, false));
		}

		UIActivity.Instance.onNewPageClick(3);

		setSpecialBuildIngScrollablePosition(index);
	}

	private void setSpecialBuildIngScrollablePosition(int index)
	{
		// Examples: index 1 → −275, index 2 → −825, index 0 → 0, index 5 → −2200; any other index
		// uses the first formula.
		if (index != 0 && index != 5)
		{
			specialBuildingScrollable.anchoredPosition = new Vector2(-275 - 550 * (index - 1), 0f);
			return;
		}

		if (index == 0)
		{
			specialBuildingScrollable.anchoredPosition = new Vector2(0f, 0f);
			return;
		}

		if (index == 5)
		{
			specialBuildingScrollable.anchoredPosition = new Vector2(-550 * (index - 1), 0f);
			return;
		}
	}

	public void onUpgradeFarm()
	{
		// currentBlockObject must be a FarmObject; otherwise the cast throws.
		FarmObject farmObject = (FarmObject) currentBlockObject;
		farmObject.upgradeFarm();
	}

	public void onDeleteObject()
	{
		Debug.Log(currentBlockObject.name);
		currentBlockObject.deleteObject();

		// After an animal farm is deleted, every animal farm in the scene gets its "Fence"
		// children turned back on.
		if (currentBlockObject is FarmObject)
		{
			FarmObject farmObject = (FarmObject)currentBlockObject;

			if (farmObject.entity is Animal)
			{
				FarmObject[] farmObjects = FindObjectsOfType(typeof(FarmObject)) as FarmObject[];

				foreach (FarmObject farm in farmObjects)
				{
					if (farm.entity is Animal)
					{
						foreach (Transform child in farm.gameObject.transform)
						{
							if (child.tag == "Fence")
							{
								child.gameObject.SetActive(true);
							}
						}
					}
				}
			}
		}
	}

	public void startSelectingPositionDecor()
	{
		// The mask-depth child is hidden while the arrow shows a placement preview.
		maskDepthObject.SetActive(false);
		arrowObj.GetComponent<MeshFilter>().mesh = MainActivity.selectingDecor.decorPrefab.GetComponent<MeshFilter>().sharedMesh;
		arrowObj.GetComponent<MeshRenderer>().materials = MainActivity.selectingDecor.decorPrefab.GetComponent<MeshRenderer>().sharedMaterials;
	}

	// Setting the arrowObject for a entity
	public void startSelectingPositionEntity()
	{
		maskDepthObject.SetActive(false);

		if (MainActivity.selectingEntity is Crop)
		{
			arrowObj.GetComponent<MeshFilter>().mesh = MainActivity.Instance.emptyCropFarm.GetComponent<MeshFilter>().sharedMesh;
			arrowObj.GetComponent<MeshRenderer>().materials = MainActivity.Instance.emptyCropFarm.GetComponent<MeshRenderer>().sharedMaterials;
		}
		else if (MainActivity.selectingEntity is Bush)
		{
			Bush bush = (Bush) MainActivity.selectingEntity;
			arrowObj.GetComponent<MeshFilter>().mesh = bush.bushStages[0].GetComponent<MeshFilter>().sharedMesh;
			arrowObj.GetComponent<MeshRenderer>().materials = bush.bushStages[0].GetComponent<MeshRenderer>().sharedMaterials;
		}
		else if (MainActivity.selectingEntity is Tree)
		{
			Tree tree = (Tree) MainActivity.selectingEntity;
			arrowObj.GetComponent<MeshFilter>().mesh = tree.treeStages[0].GetComponent<MeshFilter>().sharedMesh;
			arrowObj.GetComponent<MeshRenderer>().materials = tree.treeStages[0].GetComponent<MeshRenderer>().sharedMaterials;
		}
		else if (MainActivity.selectingEntity is Animal)
		{
			Animal animal = (Animal) MainActivity.selectingEntity;
			
			// Just because of for example bees only having one prefab,
			// we will get the farm and then we will fix it to that
			// this has no difference. All of them has the same small farm.

			GameObject animalFarm = animal.getAnimalFarmBase().getArrowObject();

			arrowObj.GetComponent<MeshFilter>().mesh = animalFarm.GetComponent<MeshFilter>().sharedMesh;
			arrowObj.GetComponent<MeshRenderer>().materials = animalFarm.GetComponent<MeshRenderer>().sharedMaterials;
		}
	}

	private void onSelectingPosition()
	{

		UIActivity.Instance.playSelectingFarmSound();

		// The arrow moves to the snapped point set in onPlane.
		arrowObj.transform.position = clickPosition;

		GameObject confirmFarmPosition = UIActivity.Instance.confirmFarmPositionDialog;

		if (TutorialActivity.shouldTutorial)
		{
			TutorialActivity.upgradeTextPosition = clickPosition;
		}

		if (!arrowObj.activeSelf)
			arrowObj.SetActive(true);

		if (!confirmFarmPosition.activeSelf)
		{
			StartCoroutine(UIActivity.scaleRectTransform(confirmFarmPosition, true));
		}

		GameObject rotateDialog = UIActivity.Instance.rotateDialog;
		// The rotate dialog opens only for decorations, when a decoration is selected and no
		// entity is.
		if (MainActivity.selectingDecor != null && MainActivity.selectingEntity == null && !rotateDialog.activeSelf)
		{ 
			StartCoroutine(UIActivity.scaleRectTransform(rotateDialog, true));
		}
	}

}
