/*
 * Each PlaneBlock owns one clone of BlockManager's prefab, made in the constructor, and is placed
 * beside another block by a whole-cell offset. The set...Of methods move this block next to a
 * given one; the get... methods look for a block at the neighbouring cell in BlockManager.blocks
 * and return null when there is none. A cell is the prefab's collider size times its scale, with
 * up meaning +z and right meaning +x.
 */
using UnityEngine;

public class PlaneBlock {
	private GameObject plane;

	public PlaneBlock() {
		plane = GameObject.Instantiate(BlockManager.Instance.prefab);
	}

	private static Vector3 offset(int x, int z) {
		GameObject prefab = BlockManager.Instance.prefab;
		Vector3 size = prefab.GetComponent<BoxCollider>().size, scale = prefab.transform.localScale;
		// With a collider 1 wide and scale 10, offset(1, 0) is (10, 0, 0) and offset(-1, 1) is
		// (-10, 0, 10).
		return new Vector3(x * size.x * scale.x, 0f, z * size.z * scale.z);
	}

	private void setNextTo(PlaneBlock block, int x, int z) {
		plane.transform.position = block.getPosition() + offset(x, z);
	}

	private PlaneBlock getNext(int x, int z) {
		Vector3 position = getPosition() + offset(x, z);
		foreach (PlaneBlock block in BlockManager.blocks) {
			// A linear scan that accepts the first block within half a cell width of the expected
			// position.
			if (Vector3.Distance(block.getPosition(), position) < offset(1, 0).x / 2f) {
				return block;
			}
		}
		return null;
	}

	public void setLeftOf(PlaneBlock block) { setNextTo(block, -1, 0); }
	public void setRightOf(PlaneBlock block) { setNextTo(block, 1, 0); }
	public void setUpOf(PlaneBlock block) { setNextTo(block, 0, 1); }
	public void setDownOf(PlaneBlock block) { setNextTo(block, 0, -1); }
	public void setDownLeftOf(PlaneBlock block) { setNextTo(block, -1, -1); }
	public void setDownRightOf(PlaneBlock block) { setNextTo(block, 1, -1); }
	public void setUpperLeftOf(PlaneBlock block) { setNextTo(block, -1, 1); }
	public void setUpperRightOf(PlaneBlock block) { setNextTo(block, 1, 1); }

	public PlaneBlock getLeft() { return getNext(-1, 0); }
	public PlaneBlock getRight() { return getNext(1, 0); }
	public PlaneBlock getUp() { return getNext(0, 1); }
	public PlaneBlock getDown() { return getNext(0, -1); }
	public PlaneBlock getDownLeft() { return getNext(-1, -1); }
	public PlaneBlock getDownRight() { return getNext(1, -1); }
	public PlaneBlock getUpperLeft() { return getNext(-1, 1); }
	public PlaneBlock getUpperRight() { return getNext(1, 1); }

	public Vector3 getPosition() {
		return plane.transform.position;
	}
}
