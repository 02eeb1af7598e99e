/*
 * Holds process-wide game settings as static fields, along with helpers that classify the screen
 * shape and derive character and UI scales from it. StartApplication reads the device type and a
 * saved keyboard preference. SetScreenAspectRatio stores the screen class in eGlobalScreenSize and
 * also sets HeightScale, and the lobby scale getters and GetScreenAspectRatio then read that
 * class. Until SetScreenAspectRatio runs, eGlobalScreenSize keeps its default of SIZE_16_9, so
 * those getters return the wide-screen values.
 */
using UnityEngine;

public static class GameOption
{
	public enum SCREEN
	{
		SIZE_16_9 = 0,
		SIZE_16_10 = 1,
		SIZE_3_2 = 2,
		SIZE_4_3 = 3,
	}
	
	
	/// <summary>
	/// Written only by SetScreenAspectRatio and read by the scale getters and GetScreenAspectRatio.
	/// </summary>
	public static GameOption.SCREEN eGlobalScreenSize;
	
	
	public static string GameVersion;
	
	public static string LobbySceneName = "LobbyScene";
	public static string GameSceneName = "GameScene";
	public static string LoadSceneName = "LoadScene";
	public static string TutorialSceneName = "TutorialScene";
	
	public static bool IsKakaoInit = false;
	
	public static bool CameraRotation = false;
	public static bool CameraPath = false;
	public static bool NoDeadMode = false;
	public static bool AutoFire = false;
	public static bool NoMob = false;
	public static bool ActiveTimeOut = false;
	public static bool UnlimitItem = false;
	public static bool PlayerName = false;
	public static bool FriendName = false;
	public static bool FriendHPBar = false;
	public static bool MonsterName = false;
	public static bool MonsterHPBar = false;
	public static bool DevUI = false;
	
	public static float CharacterScale = 1.0f;
	public static bool UseArmor = true;
	public static bool AutoAttack = true;
	public static bool AutoAttackFriend = true;
	public static bool BGMPlay = true;
	public static bool EffectSoundPlay = true;
	public static float MobVolumeBullet = 1.0f;
	public static float VolumeBullet = 0.4f;
	public static float VolumeBGM = 0.1f;
	public static bool PlayerHPBar = true;
	
	public static bool KeyboardMode = false;
	public static bool LeftPad = true;
	public static bool VirtualPadMode = true;
	
	public static float DoubleClickTime = 0.3f;

	public static bool Mobile = true;
	public static bool Vibrate = true;
	
	public static float aspect;
	
	/// <summary>
	/// Reference height in pixels, and HeightScale is Screen.height divided by this value.
	/// </summary>
	public static float BaseHeight = 720;
	public static float HeightScale = 1.0f;
	
	public static void StartApplication()
	{
		if (SystemInfo.deviceType == DeviceType.Desktop)
			Mobile = false;
		
		Application.targetFrameRate = 60;
		
		// GetInt returns 0 when the key was never saved, so keyboard mode starts off.
		int nValue = PlayerPrefs.GetInt("KeyboardMode");
		
		if(nValue == 1)
			KeyboardMode = true;
		else
			KeyboardMode = false;
	}
	
	public static float GetLobbyMainCharacterScale()
	{
		// The narrower 4:3 and 3:2 shapes get smaller characters than 16:9 and 16:10.
		if (eGlobalScreenSize == SCREEN.SIZE_4_3 || eGlobalScreenSize == SCREEN.SIZE_3_2) return 0.5f;
		return 0.6f;
	}
	
	public static float GetLobbySubCharacterScale()
	{
		if (eGlobalScreenSize == SCREEN.SIZE_4_3 || eGlobalScreenSize == SCREEN.SIZE_3_2) return 0.4f;
		return 0.5f;
	}
	
	public static float GetCharacterTabCharScale()
	{
		if (eGlobalScreenSize == SCREEN.SIZE_4_3 || eGlobalScreenSize == SCREEN.SIZE_3_2) return 0.5f;
		return 0.6f;
	}
	
	public static void SetScreenAspectRatio()
	{
		// Needs a main camera in the scene, and the ratio is width over height, so 1024x768 gives
		// about 1.333 and lands in the last branch as SIZE_4_3.
		float rAspectRatio = Camera.main.aspect;
		if (rAspectRatio > 1.77f && rAspectRatio <= 1.8f)
			eGlobalScreenSize = SCREEN.SIZE_16_9;
		else if (rAspectRatio > 1.5f && rAspectRatio <= 1.76f)
			eGlobalScreenSize = SCREEN.SIZE_16_10;
		else if (rAspectRatio > 1.34f && rAspectRatio <= 1.5f)
			eGlobalScreenSize = SCREEN.SIZE_3_2;
		else if (rAspectRatio <= 1.34f)
			eGlobalScreenSize = SCREEN.SIZE_4_3;
		
		float ScreenHeight = Screen.height;
		// For a 768-pixel-high 4:3 screen this gives 768 / 720 ≈ 1.067, and the factor below cuts
		// it to about 0.853.
		HeightScale = ScreenHeight / BaseHeight;
		
		if (eGlobalScreenSize == SCREEN.SIZE_4_3)
			HeightScale *= 0.8f;
		else if (eGlobalScreenSize == SCREEN.SIZE_3_2)
			HeightScale *= 0.9f;
	}
	
	public static string GetScreenAspectRatio()
	{
		// Returns the ratio as text such as "16_9", and a value with no case yields the empty
		// string.
		string sRatio = string.Empty;
		switch (eGlobalScreenSize)
		{
		case SCREEN.SIZE_16_9:
			sRatio = "16_9";
			break;
		case SCREEN.SIZE_16_10:
			sRatio = "16_10";
			break;
		case SCREEN.SIZE_3_2:
			sRatio = "3_2";
			break;
		case SCREEN.SIZE_4_3:
			sRatio = "4_3";
			break;
		}
		return sRatio;
	}
};
