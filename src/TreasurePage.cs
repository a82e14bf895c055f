/// <summary>
/// Page whose OpenPage asks the UI manager to lazily open the treasure view.
/// </summary>
[System.Serializable]
public class TreasurePage : BaseCustomPage {
	
	public TreasurePage() {
		
	}
	
	public virtual void OpenPage() {
		UIManager.GetInstance().LazyOpenTreasure();
	}
}
