/*
 * Waits until the game model reports it has finished, then joins the current contents of a
 * writable file with the serialized "root" of each named JSON config, and writes the file back as
 * the distinct characters found. The work runs only when isOpen is set, as a coroutine started
 * from Start that checks every half second.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[System.Serializable]
public class LangueageCollector : MonoBehaviour
{
	public string[] names;
	public string fileName;
	public bool isOpen;
	
	public LangueageCollector ()
	{
		fileName							= "magellan_chinese";
	}

	public virtual void Start ()
	{
		if (isOpen)
		{
			StartCoroutine(StartImpl());
		}
	}

	public virtual System.Collections.IEnumerator StartImpl ()
	{
		while(!GameManager.GetInstance().IsModelFinished())
		{
			yield return new WaitForSeconds(0.5f);
		}

		string total								= HTUtility.ReadFile(HTUtility.GetWritablePath(fileName));
		StringBuilder builder						= new StringBuilder();
		builder.Append(total);
		for ( int index = 0; index < names.Length; index++)
		{
			Debug.Log("load" + names[index]);
			JsonValue json							= HTUtility.LoadJsonConfig(names[index]).Get("root");
			builder.Append(JsonUtility.ToString(json));
		}				
		// Duplicate characters collapse here; HashSet enumeration order is not defined, so the
		// character order written back can vary.
		HashSet<char> hash							= new HashSet<char>(builder.ToString().ToCharArray());
		StringBuilder newBuilder					= new StringBuilder();
		foreach(char c in hash)
		{
			newBuilder.Append(c);
		}		
		HTUtility.WriteFile(HTUtility.GetWritablePath(fileName), newBuilder.ToString());		
		
		yield return null;
	}

	public virtual void Main ()
	{
		
	}
}
