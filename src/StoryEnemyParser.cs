/*
 * Subclass of ArenaBattleParser. When its method named ArenaBattleParser is called, it replaces
 * both inherited maps with full stat field names and adds hp. The constructor leaves the base maps
 * in place.
 */
using System;

[System.Serializable]
public class StoryEnemyParser : ArenaBattleParser {
	
	public StoryEnemyParser () {
	}

	public virtual void ArenaBattleParser(){
		decodeMap_.Clear();
		encodeMap_.Clear();
		decodeMap_.Add("baseAttack","attack");
		decodeMap_.Add("baseArmor","armor");
		decodeMap_.Add("baseMotion","motion");
		decodeMap_.Add("baseCrit","crit");
		decodeMap_.Add("baseTenacity","tenacity");
		decodeMap_.Add("tenaDodge","dodge");
		decodeMap_.Add("baseHit","hit");
		decodeMap_.Add("baseHp","hp");
		
		foreach(string key in decodeMap_.Keys){
			encodeMap_.Add(decodeMap_[key],key);
		}
	}
}
