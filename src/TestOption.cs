/*
 * Inspector switches for development, which Applay copies into the game settings only when they
 * are enabled.
 */
using UnityEngine;

public class TestOption : MonoBehaviour {
	public bool EnableStartRound;
	public int StartRound;
	
	public bool NoDeadMode;
	public bool KeyboardMode;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void Applay()
	{
		if (EnableStartRound)
		{
			GamePlay.Instance().DevStartRound = (uint)StartRound;
		}
		// These flags are only ever set to true here, so a false switch leaves any earlier setting
		// unchanged.
		if (NoDeadMode)
		{
			GameOption.NoDeadMode = NoDeadMode;
		}

        if (KeyboardMode)
        {
            GameOption.KeyboardMode = KeyboardMode;
        }
	}

	
}
