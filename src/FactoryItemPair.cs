// 工厂Item对,用来指定工厂的模型对应
[System.Serializable]
public class FactoryItemPair
{
	public int id;

	public string modelPath;
	
	// 默认情况船员可以显示
	public bool isShow;

	public FactoryItemPair()
	{
		// Every new pair starts out shown.
		isShow = true;
	}
}
