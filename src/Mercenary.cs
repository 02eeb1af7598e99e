/*
 * A mercenary character whose InitType copies the serialized CharType into its Character
 * component, while its skill and special hooks stay empty.
 */
using UnityEngine;

public class Mercenary : KeronScript 
{
    public CharacterData.CHAR_TYPE CharType;
	void Start () {
	}
	
	void Update () {
	}

    public override void InitType() {
	
	    Character Char = GetComponent<Character>();
        if(Char) {
            Char.CharacterType = (int)CharType;
        }
	}

    public override void InitSpecial() {
    }
}
