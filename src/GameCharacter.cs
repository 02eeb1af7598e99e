/*
 * Tracks which character IDs the player owns and the current character ID, which lives in an
 * Attribute and is read and written through CurrentCharID. SelectChar itself only sends a request
 * through NetworkManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

internal class GameCharacter : SingletonCShap<GameCharacter>
{
	HashSet<uint> charList = new HashSet<uint>();
	Attribute<uint> attrCharID = new Attribute<uint>("CharID_GC", true);

	internal uint	CurrentCharID
	{
		get { return attrCharID.CurValue; }
		set { attrCharID.SetValue(value); }
	}
	
	/// <summary>
	/// Maps the character type to an ID through CharacterData, then checks the owned set.
	/// </summary>
	internal bool IsHavingChar(int charType)
	{
		return charList.Contains(CharacterData.Instance().GetItemID(charType));
	}

	internal bool IsHavingChar(uint charID)
	{
		return charList.Contains( charID );
	}

	internal void AddChar(uint charID )
	{
		if( charList.Contains( charID ) == false )
		{
			charList.Add( charID );
		}
	}

	internal void SelectChar(uint charID)
	{
		SingletonEx<NetworkManager>.Instance.CharSelect(null, null, charID);
	}


	internal int GetHaveCharCount()
	{
		return charList.Count;
	}

	internal void Clear()
	{
		charList.Clear();
	}
}
