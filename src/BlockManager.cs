/*
 * Keeps a 3×3 grid of plane blocks centred on whichever block is nearest the camera, so the ground
 * can follow the camera as it moves. setUpBlocks builds nine blocks around a main block and stores
 * them in the static blocks array. Every 0.3 seconds Update checks which block is nearest; when
 * that changes, onNewBlock moves the current main into prevMainBlock and changeBlocks moves the
 * blocks left behind to the far side of the new main. onNewBlock must run before changeBlocks,
 * because changeBlocks reads both fields.
 */
using UnityEngine;

public class BlockManager : MonoBehaviour {

	public GameObject prefab;
	public Material[] materials;
	/// <summary>
	/// The nine blocks stay in fixed slots: 0 is the first main block, 1 to 4 are left, right, up
	/// and down, and 5 to 8 are the corners. Slots are never reordered, so after a move, index 0
	/// need not be the current main.
	/// </summary>
	public static PlaneBlock[] blocks = new PlaneBlock[9];
	private PlaneBlock prevMainBlock;
	private PlaneBlock curMainBlock;
	public GameObject cameraObject;
	public static BlockManager Instance;

	private float timeIndex = 0f;

	// Use this for initialization
	void Start () {
		Instance = this;
		setUpBlocks ();
	}

	void setUpBlocks()
	{
		// main block
		PlaneBlock mainBlock = spawnPlaneBlock ("main");
		// Previous and current start as the same block; they only differ once Update finds a
		// different nearest block.
		setPrevblock (mainBlock);
		setCurblock (mainBlock);
		blocks [0] = mainBlock;
		// left block
		PlaneBlock leftBlock = spawnPlaneBlock ("left");
		leftBlock.setLeftOf (mainBlock);
		blocks [1] = leftBlock;
		// right block
		PlaneBlock rightBlock = spawnPlaneBlock ("right");
		rightBlock.setRightOf (mainBlock);
		blocks [2] = rightBlock;
		// up block
		PlaneBlock upBlock = spawnPlaneBlock ("up");
		upBlock.setUpOf (mainBlock);
		blocks [3] = upBlock;
		// down block
		PlaneBlock downBlock = spawnPlaneBlock ("down");
		downBlock.setDownOf (mainBlock);
		blocks [4] = downBlock;
		// downLeft block
		PlaneBlock downLeftBlock = spawnPlaneBlock ("leftDown");
		downLeftBlock.setDownLeftOf (mainBlock);
		blocks [5] = downLeftBlock;
		// downRight block
		PlaneBlock downRightBlock = spawnPlaneBlock ("rightDown");
		downRightBlock.setDownRightOf (mainBlock);
		blocks [6] = downRightBlock;
		// upperLeft block
		PlaneBlock upperLeftBlock = spawnPlaneBlock ("leftUp");
		upperLeftBlock.setUpperLeftOf (mainBlock);
		blocks [7] = upperLeftBlock;
		//upperright block
		PlaneBlock upperRightBlock = spawnPlaneBlock ("rightUp");
		upperRightBlock.setUpperRightOf (mainBlock);
		blocks [8] = upperRightBlock;
	}
		
	// only called when setPrevBlock and setCurBlock are set
	void onNewBlock(PlaneBlock newBlock)
	{
		prevMainBlock = curMainBlock;
		curMainBlock = newBlock;
	}

	/// <summary>
	/// Each branch tests where the previous main sits relative to the new one. It then moves the
	/// blocks on the previous main's far side, now two steps from the new main, to the opposite
	/// side of the new main. Edge moves relocate three blocks, and diagonal moves relocate five
	/// (the trailing row and column). For example, when the previous main is below the new one, the
	/// three blocks below the previous main are placed above the new main.
	/// </summary>
	void changeBlocks()
	{
		// down
		if (curMainBlock.getDown () == prevMainBlock) {
			prevMainBlock.getDownLeft ().setUpperLeftOf (curMainBlock);
			prevMainBlock.getDown ().setUpOf (curMainBlock);
			prevMainBlock.getDownRight ().setUpperRightOf (curMainBlock);
		}
		// up
		if (curMainBlock.getUp() == prevMainBlock) {
			prevMainBlock.getUpperLeft().setDownLeftOf(curMainBlock);
			prevMainBlock.getUp().setDownOf(curMainBlock);
			prevMainBlock.getUpperRight().setDownRightOf(curMainBlock);	
		}
		// left
		if (curMainBlock.getRight() == prevMainBlock) {
			prevMainBlock.getUpperRight().setUpperLeftOf(curMainBlock);
			prevMainBlock.getRight().setLeftOf(curMainBlock);
			prevMainBlock.getDownRight().setDownLeftOf(curMainBlock);	
		}
		// right
		if (curMainBlock.getLeft() == prevMainBlock) {
			prevMainBlock.getUpperLeft().setUpperRightOf(curMainBlock);
			prevMainBlock.getLeft().setRightOf(curMainBlock);
			prevMainBlock.getDownLeft().setDownRightOf(curMainBlock);	
		}
		// downLeft
		if (curMainBlock.getDownLeft () == prevMainBlock) {
			prevMainBlock.getDownLeft ().setUpperRightOf (curMainBlock);
			prevMainBlock.getDown ().setUpperLeftOf (curMainBlock);
			prevMainBlock.getDownRight ().setUpOf (curMainBlock);
			prevMainBlock.getLeft ().setDownRightOf (curMainBlock);
			prevMainBlock.getUpperLeft ().setRightOf (curMainBlock);
		}
		// downRight
		if (curMainBlock.getDownRight () == prevMainBlock) {
			prevMainBlock.getDownRight ().setUpperLeftOf (curMainBlock);
			prevMainBlock.getDown ().setLeftOf (curMainBlock);
			prevMainBlock.getRight ().setUpOf (curMainBlock);
			prevMainBlock.getUpperRight ().setUpperRightOf (curMainBlock);
			prevMainBlock.getDownLeft ().setDownLeftOf (curMainBlock);
		}
		// upperLeft
		if (curMainBlock.getUpperRight () == prevMainBlock) {
			prevMainBlock.getUpperRight ().setDownLeftOf (curMainBlock);
			prevMainBlock.getUp ().setDownOf (curMainBlock);
			prevMainBlock.getRight ().setLeftOf (curMainBlock);
			prevMainBlock.getUpperLeft ().setDownRightOf (curMainBlock);
			prevMainBlock.getDownRight ().setUpperLeftOf (curMainBlock);
		}
		// upperRight
		if (curMainBlock.getUpperLeft () == prevMainBlock) {
			prevMainBlock.getUpperLeft ().setDownRightOf (curMainBlock);
			prevMainBlock.getUp ().setDownOf (curMainBlock);
			prevMainBlock.getLeft ().setRightOf (curMainBlock);
			prevMainBlock.getUpperRight ().setUpperRightOf (curMainBlock);
			prevMainBlock.getDownLeft ().setDownLeftOf (curMainBlock);
		}
	}

	// Update is called once per frame
	void Update () {
		timeIndex += Time.deltaTime;
		// The check runs only after more than 0.3 seconds have built up. Resetting to zero drops
		// any surplus, so each interval is measured from the last check.
		if(timeIndex > 0.3f)
		{
			if (nearestPlaneBlock () != curMainBlock) {
				onNewBlock (nearestPlaneBlock());
				changeBlocks ();
			}
			timeIndex = 0f;
		}
	}

	/// <summary>
	/// This is a linear scan over all nine slots. Because the comparison is strict, the earlier
	/// index wins when two distances are equal.
	/// </summary>
	PlaneBlock nearestPlaneBlock()
	{
		float closestBlockDist = disToCamera (blocks [0]);
		PlaneBlock closestBlock = blocks[0];
		for (int i = 1; i < blocks.Length; i++) {
			if (disToCamera (blocks [i]) < closestBlockDist) {
				closestBlockDist = disToCamera (blocks [i]);
				closestBlock = blocks [i];
			}
		}
		return closestBlock;
	}

	float disToCamera(PlaneBlock block)
	{
		return Vector3.Distance (cameraObject.transform.position, block.getPosition ());
	}

	PlaneBlock spawnPlaneBlock(string name)
	{
		PlaneBlock plane = new PlaneBlock ();
		return plane;
	}

	void setPrevblock(PlaneBlock main)
	{
		prevMainBlock = main;
	}

	void setCurblock(PlaneBlock main)
	{
		curMainBlock = main;
	}
		
}
