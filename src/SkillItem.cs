	/// <summary>
	/// Per-item state for a Unity component: an id, a selected flag, a list index starting at 0 and
	/// a lock flag, each read and written through plain getters and setters. Start, Update and Main
	/// have empty bodies.
	/// </summary>
	public class SkillItem : UnityEngine.MonoBehaviour
	{
		private int id_;
		private bool isSelected_;
		private int index_ = 0;
		private bool isLock_ = false;
		
		public virtual void Start ()
		{
		}
		
		public virtual void Update ()
		{
		}
		
		public virtual void SetID(int val)
		{
			id_ = val;
		}
		
		public virtual int GetID()
		{
			return id_;
		}
		
		public virtual void SetSelected(bool val)
		{
			isSelected_ = val;
		}
		
		public virtual bool IsSelected()
		{
			return isSelected_;
		}
		
		public virtual void SetIndex(int val)
		{
			index_ = val;
		}
		
		public virtual int GetIndex()
		{
			return index_;
		}
		
		public virtual bool IsLock()
		{
			return isLock_;
		}
		
		public virtual void SetLock(bool val)
		{
			isLock_ = val;
		}

		public virtual void Main() 
		{
		}
	}
