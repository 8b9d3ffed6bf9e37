/// <summary>
/// A placed decoration; deleting destroys it, closes the farm menu and renumbers every remaining
/// object.
/// </summary>
public class DecorObject : BlockObject {
	public Decor decor;
	public int angle, fenceIndex;

	public override void deleteObject() {
		Destroy(gameObject);
		MainActivity.decorObjects.Remove(this);
		UIActivity.Instance.onFarmMenuExitClick();
		MainActivity.setAllFarmIndexs();
	}
}
