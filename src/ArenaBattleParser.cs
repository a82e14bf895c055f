/*
 * Renames the keys of a JsonValue between short and long stat names. The constructor fills
 * decodeMap_ with abbreviation-to-name pairs and builds encodeMap_ as its exact inverse. Encode
 * and Decode both run Parse, each with one of the two maps.
 */
using System.Collections.Generic;

[System.Serializable]
public class ArenaBattleParser{
	
	protected Dictionary<string,string> decodeMap_;
	protected Dictionary<string,string> encodeMap_;
	
	public ArenaBattleParser(){
		decodeMap_ = new Dictionary<string,string>();
		encodeMap_ = new Dictionary<string,string>();
		decodeMap_.Add("ak","attack");
		decodeMap_.Add("ar","armor");
		decodeMap_.Add("mn","motion");
		decodeMap_.Add("ct","crit");
		decodeMap_.Add("ty","tenacity");
		decodeMap_.Add("de","dodge");
		decodeMap_.Add("ht","hit");
		
		foreach(string key in decodeMap_.Keys){
			encodeMap_.Add(decodeMap_[key],key);
		}
	}

	public virtual JsonValue Encode(JsonValue input){
		return Parse(input, encodeMap_);
	}

	public virtual JsonValue Decode(JsonValue input){
		return Parse(input, decodeMap_);
	}
	
	/// <summary>
	/// Builds a new JsonValue. A mapped key is renamed and any other key is copied unchanged, so
	/// decoding {"ak":5,"hp":10} gives {"attack":5,"hp":10}.
	/// </summary>
	private JsonValue Parse(JsonValue input, Dictionary<string, string> parseMap){
		JsonValue value = new JsonValue();
		foreach(string key in input.GetKeys()){
			if (parseMap.ContainsKey(key)){
				value.Add(parseMap[key], input.Get(key));
			}else{
				value.Add(key, input.Get(key));
			}
		}
		
		return value;
	}
}
