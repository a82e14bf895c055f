/// <summary>
/// Login id and temporary name for the local (Dummy) platform. Each builder makes a new id, so a
/// new login is a new account.
/// </summary>
[System.Serializable]
public class IDBuilder
{
	string id_;
	string name_;

	const string kLoginIDPrefix = "dummy_";
	const string kNamePrefix = "P00";

	public IDBuilder()
	{
		id_ = kLoginIDPrefix + PlatformUtility.GenerateGUID();
		name_ = kNamePrefix + HTUtility.GetStandardFileTime();
	}

	public virtual string GetID()
	{
		return id_;
	}

	public virtual string GetTempName()
	{
		return name_;
	}
}
