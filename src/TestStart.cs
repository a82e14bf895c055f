using UnityEngine;

[System.Serializable]
public class TestStart : MonoBehaviour 
{	
	const int DELTA_TIME				= 1;	
	
	public virtual void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	public virtual void Start ()
	{
		Init();
	}
	
	void Init ()
	{	
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{	
			#if UNITY_STANDALONE_WIN
			
			GamePlatform.GetInstance().Quit();
			
			#endif
		}
		
		if (GameManager.GetInstance() == null ||
			!GameManager.GetInstance().IsModelFinished())
		{
			return;
		}
		
		GameManager.GetInstance().Update(Time.deltaTime);
	}
	
	public virtual void BuyItemResult (string item)
	{

	}	
	
	public virtual void Main()
	{
		
	}
}
