/*
 * Plays the game's sound effects and voices on request. Each public On method first checks
 * GameOption.EffectSoundPlay and returns silently when effects are off. It then plays a clip
 * picked from an inspector-assigned array by a character, mob, weapon or item index. Most sounds
 * are fire-and-forget one-shots through AudioSource.PlayClipAtPoint. Player muzzle and mob damage
 * sounds instead reuse small pools of AudioSource objects, which InitWeaponMuzzleSound and
 * InitSoundManager must build before those sounds are requested. Frequent sounds are rate-limited
 * by private bool gates: a call closes a gate, and an Invoke, a coroutine or a repeating timer
 * opens it again.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : Singleton<SoundManager> {	
		
		/// <summary>
		/// Size of the muzzle pool: OnPlayerWeaponMuzzle cycles through this many sources, so up to
		/// three player shots can overlap before the oldest one is restarted.
		/// </summary>
		public const uint MaxMuzzleCount = 3;
		/// <summary>
		/// Size of the mob damage pool, which OnMobDamage cycles through in the same round-robin
		/// way.
		/// </summary>
		public const uint MaxMobDamageCount = 3;
		
		public AudioClip TutorialMove;
		public AudioClip acBuyGold;
		public AudioClip acBuyCash;
		public AudioClip acBuyCancel;
		public AudioClip StoreGold;
		
		public AudioClip[] LobbySelectChar;
		public AudioClip[] ChracterDying;
		public AudioClip[] CharacterRolling;
		public AudioClip[] acGameResult;
		public AudioClip[] acWeapon_Muzzle;
		public AudioClip GiroroSkillMuzzle;
		public AudioClip[] acMobWeaponMuzzle;
		public AudioClip[] acItem_Eat;
		public AudioClip[] acPlayerDamage;
		public AudioClip[] acPlayerWin;
		public AudioClip[] acBullet_Hit;
		public AudioClip[] acMonsterRun;
		public AudioClip[] MonsterDying;
		public AudioClip[] acMonsterMelee;
		public AudioClip[] SkillVoice;
		public AudioClip[] SkillReady;
		public AudioClip[] SkillFinish;
		public AudioClip[] SkillGather;
		public AudioClip[] SkillShot;
		public AudioClip[] SkillHit;
		public AudioClip[] GameStartVoice;
		public AudioClip[] RoundVoice1;
		public AudioClip[] RoundVoice2;
		public AudioClip[] FuryTimeVoice;
		public AudioClip[] FieldItemVoice;
		public AudioClip[] BossSpawnSound;
		public AudioClip TtopsSpawnSound;
		public AudioClip TtopsSpecialAttackSound;
		public GameObject goMoaArmageddonSound;
		public GameObject goCharacterMoveSound;
		public AudioClip[] VehicleMoveSound;
		public AudioClip VehicleDestroySound;
		
		public AudioClip MeteoroidWarningSound;
		public AudioClip MeteoroidFallingSound;
		public AudioClip MeteoroidExploSound;
		public GameObject goTrapExploSound;
		
		public AudioClip FuryTimeStartSound;
		public AudioClip FuryTimeEndSound;
		public AudioClip RevivalDororoSound;
		public AudioClip AirAttackSound;
		
		public GameObject PlayerDeadUI;
	
		public AudioClip[] KeroballSound;
		public AudioClip[] MercenarySkillStartSound;
		public AudioClip[] MercenarySkillEndSound;
	
		public AudioClip LogRollingSound;
		public AudioClip ChangeWeaponSound;
		public AudioClip RandomboxSound;
		
		public AudioClip MercenaryResultSound;
		public AudioClip LevelUpSound;
		
		/// <summary>
		/// Next pool slot for OnPlayerWeaponMuzzle; it runs 0, 1, 2 and then wraps back to 0.
		/// </summary>
		private uint MuzzleSoundIndex;
		public GameObject goMobDamageSound;
		private uint MobDamageSoundIndex;
		/// <summary>
		/// Last character whose lobby voice played; it starts at -1, so the first selection always
		/// plays.
		/// </summary>
		private int PreSelectCharIndex = -1;
		/// <summary>
		/// Filled by InitWeaponMuzzleSound; the slots stay null until then, so that call must come
		/// before any OnPlayerWeaponMuzzle.
		/// </summary>
		private GameObject[] MuzzleSoundArray = new GameObject[MaxMuzzleCount];
		/// <summary>
		/// Filled by InitSoundManager, which must run before OnMobDamage reads a slot.
		/// </summary>
		private GameObject[] MobDamageSoundArray = new GameObject[MaxMobDamageCount];
		
	void Start ()
	{
		// Starts the one-second loop that keeps reopening the player damage voice gate.
		StartCoroutine("EnablePlayerDamageSound");
		// First reopening of the move sound gate; EnableMoveSound then reschedules itself every
		// 0.3 seconds.
		Invoke("EnableMoveSound",0.3f);
	}
	
	public void InitSoundManager()
	{
		// Each copy of goMobDamageSound needs an AudioSource, because OnMobDamage fetches one with
		// GetComponent and plays it.
		for(int i=0; i<MaxMobDamageCount; ++i)
		{
			GameObject go = (GameObject)Instantiate(goMobDamageSound, 
							transform.position, 
							transform.rotation);
			MobDamageSoundArray[i] = go;
		}
	}
	
	public void InitWeaponMuzzleSound(int WeaponIndex)
	{
		// Destroys the sources left from the previous weapon, so switching weapons replaces the
		// pool instead of adding to it.
		for(int i=0; i<MaxMuzzleCount; ++i)
		{
			if(MuzzleSoundArray[i])
			{
				Destroy(MuzzleSoundArray[i]);
			}
		}
		
		Vector3 Pos = new Vector3(0,0,0);
		for(int i=0; i<MaxMuzzleCount; ++i)
		{
			// All three sources get the same clip, the one for WeaponIndex, so the pool holds
			// overlapping copies of a single sound; WeaponIndex must be a valid index into
			// acWeapon_Muzzle.
			GameObject go = new GameObject("Weapon Muzzle Audio");
			go.transform.position = this.transform.position;
			
			AudioSource audio = go.AddComponent<AudioSource>();
			
			audio.clip = acWeapon_Muzzle[WeaponIndex];
			MuzzleSoundArray[i] = go;
		}
	}
	
	public void OnPlayerWeaponMuzzle(Vector3 vPos)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Moves the next pooled source to the shot position and restarts it, cutting off that
		// slot's earlier shot if it is still playing; for example, slot 2 plays, the index becomes
		// 3 and wraps to 0.
		MuzzleSoundArray[MuzzleSoundIndex].transform.position = vPos;
		AudioSource audio = MuzzleSoundArray[MuzzleSoundIndex].GetComponent<AudioSource>();
		audio.volume = GameOption.VolumeBullet;
		audio.Play();
		MuzzleSoundIndex++;
		if(MuzzleSoundIndex >= MaxMuzzleCount)
			MuzzleSoundIndex = 0;
	}
	
	public void OnMuzzleSoundByWeaponTable(int WeaponIndex, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// PlayClipAtPoint creates a temporary source on every call, so unlike the pool these
		// sounds can overlap without limit.
		if(acWeapon_Muzzle[WeaponIndex])
		{
			AudioSource.PlayClipAtPoint(acWeapon_Muzzle[WeaponIndex], Trans.position, GameOption.VolumeBullet);
		}
	}
	
	public void OnMuzzleSoundByBoss(int WeaponIndex, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(acWeapon_Muzzle[WeaponIndex])
		{
			AudioSource.PlayClipAtPoint(acMobWeaponMuzzle[WeaponIndex], Trans.position, GameOption.MobVolumeBullet);
		}
	}
	
	public void OnMobDamage(Vector3 vPos)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Same round-robin as the muzzle pool, over MaxMobDamageCount copies; the volume is
		// whatever the prefab's source has.
		GameObject go = MobDamageSoundArray[MobDamageSoundIndex];
		go.transform.position = vPos;
		AudioSource audio = go.GetComponent<AudioSource>();
		audio.Play();
		
		MobDamageSoundIndex++;
		if(MobDamageSoundIndex >= MaxMobDamageCount)
			MobDamageSoundIndex = 0;
	}
	IEnumerator EnablePlayerDamageSound()
	{
		// Each second the gate reopens and the coroutine starts a fresh copy of itself, so
		// OnPlayerDamage plays at most once per one-second tick however often damage arrives.
		yield return new WaitForSeconds(1.0f);
		bEnablePDSound = true;
		StartCoroutine("EnablePlayerDamageSound");
	}
		
	void Update ()
	{
	}
	
	public void OnGameResultVoice(int ResultType)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(acGameResult[ResultType])
		{
			AudioSource.PlayClipAtPoint(acGameResult[ResultType], transform.position);
		}
	}
	
	public void OnWeapon_MuzzleGiroroSkill(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(GiroroSkillMuzzle)
		{
			AudioSource.PlayClipAtPoint(GiroroSkillMuzzle, Trans.position, GameOption.VolumeBullet);
		}
	}
	
	public void OnBullet_hit(WeaponData.ATTACK_TYPE WeaponType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// Hits more than 5 units from the player are dropped, so only nearby impacts are heard;
		// the attack type's enum value indexes acBullet_Hit.
		Vector3 PlayerPos = CharacterManager.Player.transform.position;
		float Distance = Vector3.Distance(PlayerPos, Trans.position);
		if(Distance < 5.0f)
		{
			int nType = (int)WeaponType;
			if(acBullet_Hit[nType])
			{
				AudioSource.PlayClipAtPoint(acBullet_Hit[nType], Trans.position, GameOption.VolumeBullet);
			}
		}
	}
	
	public void OnItem_Eat(int ItemType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(acItem_Eat[ItemType])
		{
			AudioSource.PlayClipAtPoint(acItem_Eat[ItemType], Trans.position);
		}
	}
	
	public void OnLobbyCharSelect(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Selecting the same character again stays silent; PreSelectCharIndex changes only when a
		// clip actually plays.
		if(PreSelectCharIndex == CharType)
			return;
			
		if(LobbySelectChar[CharType])
		{
			// Plays through this object's own audio source rather than a one-shot, so a new
			// selection replaces the voice that is still playing.
			audio.clip = LobbySelectChar[CharType];
			audio.Play();
			
			PreSelectCharIndex = CharType;
		}
	}
	
	public void OnPlayerDamage(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Closed here after playing and reopened by the EnablePlayerDamageSound loop.
		if(bEnablePDSound)
		{
			if(acPlayerDamage[CharType])
			{
				AudioSource.PlayClipAtPoint(acPlayerDamage[CharType], Trans.position);
				bEnablePDSound = false;
			}
		}
	}
	
	public void OnPlayerWin(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(acPlayerWin[CharType])
		{
			AudioSource.PlayClipAtPoint(acPlayerWin[CharType], Trans.position);
		}
	}
	
	public void OnGameStartVoice(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(GameStartVoice[CharType], Trans.position);
	}
	
	public void OnRoundVoice(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// Silent until the round passes StartRound; for example, with StartRound 3 the first round
		// voice plays in round 4.
		if(GamePlay.Instance().CurrentRoundCount < (GamePlay.Instance().StartRound+1))	
			return;
			
		// Also silent while the player's Player component reports IsSkilling.
		if(CharacterManager.Player.GetComponent<Player>().IsSkilling == true)
			return;
		
		// The integer Random.Range excludes its upper bound, so Index is 0 or 1, an even pick
		// between the two voice sets.
		int Index = Random.Range(0, 2);
		if(Index == 0)
		{
			AudioSource.PlayClipAtPoint(RoundVoice1[CharType], Trans.position);
		}
		else 
		{
			AudioSource.PlayClipAtPoint(RoundVoice2[CharType], Trans.position);
		} 
	}
	
	public void OnFuryTimeVoice(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(FuryTimeVoice[CharType], Trans.position);
	}
	
	public void OnFieldItemVoice(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(FieldItemVoice[CharType], Trans.position);
	}
	
	public void OnCharacterDying(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(ChracterDying[CharType], Trans.position);
	}
	
	public void OnCharacterRolling(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(CharacterRolling[CharType], Trans.position);
		
	}
	
	public void OnMonsterDead(int MobIndex, Transform Trans, bool boss)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// A boss death always plays and also closes the gate. A normal mob's death is dropped
		// while the gate is closed, so only the first death in each 0.5 second window is heard.
		if(boss)
		{		
			// Multiplying by 0.5 halves every coordinate and pulls the sound toward the world
			// origin; (8,0,-4) plays at (4,0,-2).
			Vector3 Pos = Trans.position * 0.5f;
			AudioSource.PlayClipAtPoint(MonsterDying[MobIndex], Pos);
			bEnableMobDeadSound = false;
			Invoke("InvokeMobDeadSound", 0.5f);
		}
		else
		{
			if(bEnableMobDeadSound == false)
			{	
				return;
			}
			Vector3 Pos = Trans.position * 0.5f;
			AudioSource.PlayClipAtPoint(MonsterDying[MobIndex], Pos);
			bEnableMobDeadSound = false;
			Invoke("InvokeMobDeadSound", 0.5f);
		}
	}
	/// <summary>
	/// Invoke callback that reopens the death sound gate half a second after a death sound.
	/// </summary>
	private void InvokeMobDeadSound()
	{
		bEnableMobDeadSound = true;
	}
	
	public void OnMonsterRun(int MobIndex, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Same gate pattern with a 0.2 second window, so rapid run calls from many mobs collapse
		// into one sound per window.
		if(bEnableMobRunSound == false)
			return;
			
		AudioSource.PlayClipAtPoint(acMonsterRun[MobIndex], Trans.position);
		bEnableMobRunSound = false;
		Invoke("InvokeMobRunSound", 0.2f);
	}
	
	private void InvokeMobRunSound()
	{
		bEnableMobRunSound = true;
	}
	
	public void OnMonsterMelee(int MobIndex, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Uses a 0.5 second window, and the volume comes from the mob bullet volume setting.
		if(bEnableMobAttackSound == false)
			return;
			
		AudioSource.PlayClipAtPoint(acMonsterMelee[MobIndex], Trans.position, 
									GameOption.MobVolumeBullet);
		bEnableMobAttackSound = false;
		Invoke("InvokeMobAttackSound", 0.5f);
	}
	
	private void InvokeMobAttackSound() 
	{
		bEnableMobAttackSound = true;
	}
	
	public void OnSkillVoice(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(SkillVoice[CharType], Trans.position);
	}
	
	public void OnSkillReady(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(SkillReady[CharType], Trans.position);
	}
	
	public void OnSkillFinish(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(SkillFinish[CharType], Trans.position);
	}
	
	public void OnSkillGather(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// Giroro and Kururu have no gather sound; their indices return before the array is read.
		if(CharType == (int)CharacterData.CHAR_TYPE.GIRORO || CharType == (int)CharacterData.CHAR_TYPE.KURURU)
			return;
			
		AudioSource.PlayClipAtPoint(SkillGather[CharType], Trans.position);
	}
	
	public void OnSkillShot(int CharType, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(CharType == (int)CharacterData.CHAR_TYPE.GIRORO )
			return;
			
		AudioSource.PlayClipAtPoint(SkillShot[CharType], Trans.position);
	}
	
	public void OnSkillHit(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// The clip follows the local player's character type, whichever object was hit.
		int CharType = CharacterManager.Player.GetComponent<Character>().CharacterType;
		AudioSource.PlayClipAtPoint(SkillHit[CharType], Trans.position);
	}
	
	public void OnBossSpawnSound(int MobIdx, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(BossSpawnSound[MobIdx], Trans.position);
	}
	
	public void OnTtopsSpecialAttackSound(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(TtopsSpecialAttackSound, Trans.position);
	}
	
	public void OnMoaArmageddon(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// Plays by instantiating a prefab at the given transform, so what is heard depends on how
		// that prefab is set up.
		Instantiate(goMoaArmageddonSound, Trans.position, Trans.rotation);
	}
	
	public void OnCharacterMoveSound(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// The gate is reopened every 0.3 seconds by EnableMoveSound, which allows at most one move
		// prefab per interval.
		if(bEnableMoveSound)
		{	
			Instantiate(goCharacterMoveSound, Trans.position, Trans.rotation);
			bEnableMoveSound = false;
		}
	}
	
	public void OnTrapExplosion(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		Instantiate(goTrapExploSound, Trans.position, Trans.rotation);
	}
	
	public void OnMeteoroidExplosion(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(MeteoroidExploSound, Trans.position);
	}
	
	public GameObject OnPlayerDeadSound()
	{
		// Returns null when effects are off, so callers must handle a null; otherwise the caller
		// receives the new object.
		if(GameOption.EffectSoundPlay == false)
			return null;
			
		return (GameObject)Instantiate(PlayerDeadUI, 
							transform.position, 
							Quaternion.identity);
	}
	
	/// <summary>
	/// Rate-limit gates: each starts open, is closed when its sound plays, and is reopened by its
	/// own timer callback.
	/// </summary>
	private bool bEnableMoveSound = true;
	private bool bEnableMobAttackSound = true;
	private bool bEnableMobRunSound = true;
	private bool bEnableMobDeadSound = true;
	private bool bEnableVehicleMoveSound = true;
	private bool bEnablePDSound = true;
	
	/// <summary>
	/// Reschedules itself each time, which makes a permanent 0.3 second repeat once Start kicks it
	/// off.
	/// </summary>
	private void EnableMoveSound()
	{
		bEnableMoveSound = true;
		Invoke("EnableMoveSound",0.3f);
	}
	
	public void OnStoreBuySound() 
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(StoreGold)
		{
			AudioSource.PlayClipAtPoint(StoreGold, transform.position);
		}
	}
	
	public void OnFuryTimeStart()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(FuryTimeStartSound, transform.position);
	}
	public void OnFuryTimeEnd()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(FuryTimeEndSound, transform.position);
	}
	
	public void OnRevivalDororo()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(RevivalDororoSound, transform.position);
	}
	
	public void OnAirAttackSound()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(AirAttackSound, transform.position);
	}
	
	public void OnKeroballSound(int index, Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(KeroballSound[index], Trans.position);
	}
	
	public void OnMercenarySkillStartSound(int index)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(MercenarySkillStartSound[index], transform.position);
	}
	
	public void OnMercenarySkillEndSound(int index)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(MercenarySkillEndSound[index], transform.position);
	}
	
	public void OnLogRollingSound(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		// Same halving as mob deaths: (6,0,2) plays at (3,0,1).
		Vector3 vPos = Trans.position * 0.5f;
		AudioSource.PlayClipAtPoint(LogRollingSound, vPos);
	}
	
	public void OnChangeWeaponSound(Transform Trans)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		Vector3 vPos;
		// A null transform falls back to the manager's own position, without any scaling.
		if(Trans == null)
		{
			vPos = transform.position;
		}else
		{
			vPos = Trans.position * 0.5f;
		}
				
		AudioSource.PlayClipAtPoint(ChangeWeaponSound, vPos);
	}
	
	public void OnLobbyRandomBoxResult()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		// NGUITools.PlaySound plays a non-positional UI sound instead of one placed in the world.
		NGUITools.PlaySound(RandomboxSound);
	}	
	
	public void OnMercenaryResultSound()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
	}
	
	public void OnVehicleMoveSound(int Idx, Transform Trans, float pitch)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		if(bEnableVehicleMoveSound)
		{
			// Uses a fixed volume of 0.3 with the caller's pitch; the gate reopens after 0.1
			// seconds.
			NGUITools.PlaySound(VehicleMoveSound[Idx], 0.3f, pitch);
			bEnableVehicleMoveSound = false;
			Invoke("InvokeVehicleMoveSound",0.1f);
		}
	}
	
	private void InvokeVehicleMoveSound()
	{
		bEnableVehicleMoveSound = true;
	}
	
	public void OnVehicleExplosion(Vector3 pos)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(VehicleDestroySound, pos);
	}
	
	public void OnSpawnTriggerMeteoroid(Vector3 pos)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		AudioSource.PlayClipAtPoint(MeteoroidWarningSound, pos);
	}
	
	public void OnMeteoroidFalling(Vector3 pos)
	{
		if(GameOption.EffectSoundPlay == false)
			return;
			
		AudioSource.PlayClipAtPoint(MeteoroidFallingSound, pos);
	}
	
	public void OnLevelUpSound()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		NGUITools.PlaySound(LevelUpSound);
	}
	
	public void OnTutorialMove()
	{
		if(GameOption.EffectSoundPlay == false)
			return;
		
		NGUITools.PlaySound(TutorialMove);
	}
}
