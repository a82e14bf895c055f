/*
 * Keeps one scene-surviving instance that resolves sail parts (base, mesh and logo textures) by id
 * or by sail model and asks the sibling SailRenderCamera to compose sail textures. Awake must run
 * before any lookup, since it publishes the instance and fetches the render camera. Start then
 * indexes the base parts by their equipId_ string, which GetBasePart and GetBaseTex match against
 * the model's typeId_. Mesh and logo lists are filtered per model through GetPartsImpl, where
 * equipId_ works as an exclusion list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SailFactory : MonoBehaviour
{
	[NonSerialized]
	private static SailFactory instance_;

	public SailPartType[] sailBaseParts_ = new SailPartType[1];

	public bool isShowBaseTexs_ = true;

	// The inspector's logos and patterns: the ids that the sail logo config names, on blank textures.
	public SailPartType[] sailLogoParts_ = {new SailPartType {id_ = 1, texturePath_ = "Sail/Logo/1"},
		new SailPartType {id_ = 2, texturePath_ = "Sail/Logo/2"}};

	public bool isShowLogoTexs_ = true;

	public SailPartType[] sailMeshParts_ = {new SailPartType {id_ = 1, texturePath_ = "Sail/Mesh/1"},
		new SailPartType {id_ = 2, texturePath_ = "Sail/Mesh/2"}};

	public bool isShowMeshTexs_ = true;

	private Dictionary<string, SailPartType> sailBasePartMap = new Dictionary<string, SailPartType>();

	private SailRenderCamera sailRenderCamera;

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		// A second instance only logs the error; it still replaces instance_ below, so the later
		// one wins.
		if (instance_)
		{
			Debug.LogError("Constructor twice!!!");
		}
		sailRenderCamera = gameObject.GetComponent<SailRenderCamera>();
		instance_ = this;
	}

	public static SailFactory GetInstance()
	{
		return instance_;
	}

	public virtual void Start()
	{
		int i = 0;
		SailPartType[] array = sailBaseParts_;
		for (int length = array.Length; i < length; i++)
		{
			// Dictionary.Add throws on a repeated or null equipId_, so each base part needs a
			// distinct non-null key.
			sailBasePartMap.Add(array[i].equipId_, array[i]);
		}
	}

	public virtual SailPartType GetLogoPart(int logoId)
	{
		// Linear scan returning the first part whose id_ matches, or null when none does.
		for (int i = 0; i < sailLogoParts_.Length; i++)
		{
			if (sailLogoParts_[i].id_ == logoId)
			{
				return sailLogoParts_[i];
			}
		}
		return null;
	}

	public virtual SailPartType GetMeshPart(int meshId)
	{
		for (int i = 0; i < sailMeshParts_.Length; i++)
		{
			if (sailMeshParts_[i].id_ == meshId)
			{
				return sailMeshParts_[i];
			}
		}
		return null;
	}

	public virtual List<SailPartType> GetMeshParts(SailEquipModelType sailModelType)
	{
		SailFactory sailFactory = this;
		return sailFactory.GetPartsImpl(sailModelType, sailMeshParts_);
	}

	public virtual List<SailPartType> GetLogoParts(SailEquipModelType sailModelType)
	{
		SailFactory sailFactory = this;
		return sailFactory.GetPartsImpl(sailModelType, sailLogoParts_);
	}

	private List<SailPartType> GetPartsImpl(SailEquipModelType sailModelType, SailPartType[] sailParts)
	{
		List<SailPartType> list = new List<SailPartType>();
		for (int i = 0; i < sailParts.Length; i++)
		{
			SailPartType sailPartType = sailParts[i];
			// A part with no equipId_ is offered for every sail model.
			if (sailPartType.equipId_ == null || sailPartType.equipId_ == string.Empty)
			{
				list.Add(sailPartType);
				continue;
			}
			string[] separator = new string[1] { "," };
			// StringSplitOptions.None keeps empty entries and nothing is trimmed, so "3, 7" does
			// not match typeId_ "7" because of the space.
			string[] array = sailPartType.equipId_.Split(separator, StringSplitOptions.None);
			bool flag = false;
			string[] array2 = array;
			foreach (string text in array2)
			{
				if (sailModelType.typeId_ == text)
				{
					flag = true;
					break;
				}
			}
			// A part is left out when its list names the model: equipId_ "3,7" with typeId_ "7" is
			// skipped, with typeId_ "5" it is kept.
			if (!flag)
			{
				list.Add(sailPartType);
			}
		}
		return list;
	}

	public virtual SailPartType GetBasePart(SailEquipModelType equipModelType)
	{
		SailPartType value = null;
		sailBasePartMap.TryGetValue(equipModelType.typeId_, out value);
		return value;
	}

	public virtual Texture2D GetBaseTex(SailEquipModelType equipModelType)
	{
		SailPartType value = null;
		sailBasePartMap.TryGetValue(equipModelType.typeId_, out value);
		// With no base part for this model, the first inspector base part is used, so
		// sailBaseParts_ must not be empty here.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(value, null))
		{
			value = sailBaseParts_[0];
		}
		return (Texture2D)Resources.Load(value.texturePath_, typeof(Texture2D));
	}

	public virtual RenderTexture GetSailTexture(SailEquipModelType equipModelType, int meshId, int meshColorId, int logoId, int logoColorId)
	{
		SailPartType meshPart = GetMeshPart(meshId);
		SailPartType logoPart = GetLogoPart(logoId);
		return GetSailTexture(equipModelType, meshPart, meshColorId, logoPart, logoColorId);
	}

	public virtual RenderTexture GetSailTexture(SailEquipModelType equipModelType, SailPartType meshTexPart, int meshColorId, SailPartType logoPart, int logoColorId)
	{
		SailPartType basePart = GetBasePart(equipModelType);
		RenderTexture result;
		// No texture is built when the model has no base part, or when neither a mesh nor a logo
		// part was found.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(basePart, null))
		{
			result = null;
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(meshTexPart, null) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(logoPart, null))
		{
			result = null;
		}
		else
		{
			Texture2D texture2D = (Texture2D)Resources.Load(basePart.texturePath_, typeof(Texture2D));
			// The render camera does the composing from the loaded base texture plus the optional
			// mesh and logo parts and their colour ids.
			result = sailRenderCamera.CreateTexture(texture2D, meshTexPart, meshColorId, logoPart, logoColorId);
		}
		return result;
	}

	public virtual void ClearCacheTextures()
	{
		sailRenderCamera.Clear();
	}

	public virtual void Main()
	{
	}
}
