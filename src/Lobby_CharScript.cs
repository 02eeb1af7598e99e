/*
 * A lobby character whose setup prepares an optional KeronScript, applies the armor level, then
 * runs the base initialisation at the given scale.
 */
using UnityEngine;
using System.Collections;

public class Lobby_CharScript : Character
{
	public Lobby_CharScript()
	{
    }
	void Awake()
	{
		StartCoroutine("UpdatePlayer");

	}
	// Use this for initialization
	void Start()
	{
	}
		
	public void InitLobbyCharacter(float scale)
	{
		KeronScript keron = GetComponent<KeronScript> ();
		if (keron) {
			keron.InitType ();
			keron.InitSpecial ();
		}
		
		GamePlay.Instance ().SetArmorLevel ();
		InitCharacter (scale);
	}
	public override void Update()
	{
		base.Update ();		
	}

	/// <summary>
	/// Each run waits ten seconds and then restarts itself, so this loops for the object's lifetime
	/// and does no other work.
	/// </summary>
	IEnumerator UpdatePlayer()
	{
		yield return new WaitForSeconds(10); 
		StartCoroutine("UpdatePlayer");
	}
	public void SetRotateY(float dist)
	{
		transform.Rotate(Vector3.up * Time.deltaTime * dist, Space.World);
	}
}
