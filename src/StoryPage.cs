/// <summary>
/// Opens a chapter's transcript through the UI manager. Once that is done, it opens the friend
/// inquiry if an ability info was given.
/// </summary>
[System.Serializable]
public class StoryPage : BaseCustomPage {
	
	private int chapterId_;
	
	private AbilityInfo inquireFriend_;
	
	public StoryPage(int chapterId) {
		this.chapterId_ = chapterId;
		this.inquireFriend_ = null;
	}
	
	public StoryPage(int chapterId, AbilityInfo inquireFriend) {
		this.chapterId_ = chapterId;
		this.inquireFriend_ = inquireFriend;
	}
	
	public virtual void OpenPage() {
		UIManager.GetInstance().LazyOpenTranscript(chapterId_, CallableAdapter.Create(FinishOpenPage));
	}
	
	/// <summary>
	/// Runs as LazyOpenTranscript's callback; without an inquiry friend it does nothing.
	/// </summary>
	public virtual void FinishOpenPage() {
		if (inquireFriend_ != null) {
			InquireFriendController.Create(inquireFriend_);
		}
	}
	
	public virtual void SetChapterId(int id) {
		this.chapterId_ = id;
	}
}
