/*
 * Spawns monsters from one spawn point following the per-round table in SpawnData. During a wave,
 * Update waits startTime and then calls SpawnMobByTable every frame, while the EnableSpawn gate
 * allows a real pass only once per delayTime. Each pass builds a ten-slot weighted table from this
 * point's Index entry and spawns one random pick, sending boss types to Instantiate_Boss.
 * Instantiate_Mob and Instantiate_Boss enforce global caps through GamePlay counters and play the
 * spawn effect. InitSpawn resets the per-wave counters.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
	public int Index;
	public bool UseTable;
	public bool Active;
	
	/// <summary>
	/// Mobs counted so far in this wave; SpawnMobByTable compares it with the table's MobCnt, and
	/// InitSpawn resets it.
	/// </summary>
	public int SpawnedMobCnt;
	
	/// <summary>
	/// Closed after each table pass and reopened delayTime seconds later by EnableSpawnFlag.
	/// </summary>
	private bool EnableSpawn = true;
	
	
	public float delayTime;
	
	public float startTime;
	private float AccumStartTime;
	private bool StartSpawn = false;
	
	public bool IsAllMobSpawned = false;
	private bool IsSpawnPos2 = false;
	
	/// <summary>
	/// Ten weighted slots, each a 10% chance of being picked; -1 marks an empty slot.
	/// </summary>
	private int[] MobIndexArray = new int[10];
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void InitSpawn()
	{
		SpawnedMobCnt = 0;
		AccumStartTime = 0;
		StartSpawn = false;
		IsAllMobSpawned = false;
	}
	
	private bool EnablePop = true;
	
	void InvokePopFuryTimeMob()
	{
		if(GamePlay.Instance().PlayerFuryMode == false)
			return;
			
		Vector3 vPos = Vector3.zero;
		float MapSize = 7.0f;
		vPos.x = Random.Range (-MapSize, MapSize);
		vPos.y = 0.1f;
		vPos.z = Random.Range (-MapSize, MapSize);		
		
		// Picks from the table built by the last SpawnMobByTable pass; only ranged types whose
		// index mod 6 is not 4 or 5 are spawned.
		int r = Random.Range(0,10);
		int MobIndex = MobIndexArray[r];
		if(MobIndex == -1)
			return;
			
		WeaponData.ATTACK_TYPE eAttackType = MobData.Instance().MobArray[MobIndex].AttackType;
		if(eAttackType == WeaponData.ATTACK_TYPE.RANGE)
		{
			int curMobIndex = MobIndex % 6;
			if(curMobIndex == 4 || curMobIndex == 5)
			{}
			else
			{
				Instantiate_Mob(MobIndex, vPos);
				EnablePop = true;
			}
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GamePlay.Instance().FinalBossDead)
			return;
		
		if(Active && SceneManager.GetSpawnManagerScript().IsWaveTime)
		{
			if(UseTable)
			{
				if(StartSpawn == false)
				{
					AccumStartTime += Time.deltaTime;
					if(AccumStartTime >= startTime)
					{
						SpawnMobByTable();
					}
				}
			}
		}
	}
	
	private void SpawnMobByTable()
	{
		if(EnableSpawn == false)
			return;
		
		if(GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NONE)
			return;
			
		for(int i=0; i<10; ++i)
		{
			MobIndexArray[i] = -1;
		}
		
		uint CurRound = GamePlay.Instance().CurrentRoundCount;
		// Subtracting 1001 from the map's resource ID gives the map index used below; for example,
		// 1002 gives 1.
		uint CurMapIdx = SingletonCShap<MapData>.Instance.GetResID(SceneManager.GetMapManagerScript().CurrentMapIndex) - 1001;
		
		uint ResRoundIdx;
		if(GamePlay.InfinityMode)
		{
			ResRoundIdx = CurRound;
		}
		else
		{
			// Twenty table rows per map: map index 1 at round 3 gives 23, which is read as row 22
			// because the lookup subtracts 1.
			ResRoundIdx = CurMapIdx * 20 + CurRound;
		}
		
		int spawnMax = SpawnData.Instance().Round[ResRoundIdx - 1].spawnMax;
		for(int i=0; i<spawnMax; ++i)
		{
			int SpawnIdx = SpawnData.Instance().Round[ResRoundIdx - 1].Spawn[i].SpawnIndex;
			if(SpawnIdx == Index)
			{
				int MobCnt = SpawnData.Instance().Round[ResRoundIdx - 1].Spawn[i].MobCnt;
				int slotIndex = 0;
				for(int k=0; k<3; ++k)
				{
					int nMobType = SpawnData.Instance().Round[ResRoundIdx - 1].Spawn[i].SpawnMob[k].MobType;
					
					if(nMobType != -1)
					{
						// Percents are scaled to slot counts, so 60, 30 and 10 give 6, 3 and 1
						// slots. The three entries must total at most 100 to fit the ten slots,
						// and any unfilled slot stays -1.
						int Percent = (int)(SpawnData.Instance().Round[ResRoundIdx - 1].Spawn[i].SpawnMob[k].Percent * 0.1f);
				
						for(int p=0; p<Percent; ++p)
						{
							MobIndexArray[slotIndex] = nMobType;
							slotIndex++;
						}
					}
				}
				
				// Once MobCnt is reached the point only marks itself finished. A -1 pick still
				// counts toward the total, because Instantiate_Mob ignores it.
				if(SpawnedMobCnt < MobCnt )
				{
					int r = Random.Range(0,10);
					int MobIndex = MobIndexArray[r];
					int curMobIndex;
					if(GamePlay.InfinityMode)
					{
						curMobIndex = MobIndex % 6;
					}
					else
					{
						// Six mob types per map, where a local index of 4 or 5 is a boss; map 1
						// with MobIndex 10 gives 4.
						curMobIndex = MobIndex - (6 * (int)CurMapIdx);
					}
					
					
					if(curMobIndex == 4 )
					{
						Instantiate_Boss(MobIndex);						
					}
					else if(curMobIndex == 5 )
					{
						Instantiate_Boss(MobIndex);			
					}
					else
					{
						Vector3 Pos2 = SceneManager.GetMapManagerScript().GetMobSpawnPos2(Index);
						// Alternates each spawn between this point's own position and its second
						// map position.
						if(IsSpawnPos2)
						{
							Instantiate_Mob(MobIndex, Pos2);
							IsSpawnPos2 = false;
						}
						else
						{
							Instantiate_Mob(MobIndex, this.transform.position);
							IsSpawnPos2 = true;
						}
						
						// The extra mob goes to the position IsSpawnPos2 now names, which is the
						// other point: after a spawn at this transform, the extra one appears at
						// Pos2.
						if(GamePlay.Instance().DoubleMob || GamePlay.Instance().PlayerFuryMode)
						{
							if(IsSpawnPos2)
								Instantiate_Mob(MobIndex, Pos2);
							else
								Instantiate_Mob(MobIndex, this.transform.position);
						}
					}
					
					SpawnedMobCnt++;
				}
				else
				{
					IsAllMobSpawned = true;
				}
			}
		}
		
		// Closed even when no table entry matched this Index, so every pass waits delayTime before
		// the next one.
		EnableSpawn = false;
		Invoke("EnableSpawnFlag", delayTime);
	}
	
	private void EnableSpawnFlag()
	{
		EnableSpawn = true;
	}
	
	private void Instantiate_Mob(int MobType, Vector3 spawnPos)
	{
		if(MobType == -1)
			return;
			
		// Global cap of 25 live mobs, counted through GamePlay.
		if(GamePlay.Instance().GetMobCount() >= 25)
		{
			return;
		}
		
		// While the spawn control skill is active, every mob is redirected to map spawn position
		// 4.
		if(GamePlay.Instance().IsUseSkill((int)SkillManager.SKILL.SPAWN_CONTROL))
		{
			spawnPos = SceneManager.GetMapManagerScript().GetMobSpawnPos(4);
		}
		
		GameObject SpawnMob = SceneManager.GetSpawnManagerScript().MobObjectArray[MobType];
		
		GameObject go = (GameObject)Instantiate(SpawnMob, 
					spawnPos, 
					Quaternion.identity);
		
		MobScript ms = go.GetComponent<MobScript>();
		ms.MobIndex = MobType;
		
		ms.InitMonster();
		ms.OnSpawn();
		
		SceneManager.GetEffectManagerScript().OnEff_SpawnMonster(go.transform);;
		
		GamePlay.Instance().IncMobCount();
	}
	
	private void Instantiate_Boss(int MobType)
	{
		// Only one boss may exist at a time; an extra boss pick is dropped but still counts toward
		// SpawnedMobCnt.
		if(GamePlay.Instance().GetBossCount() >= 1)
		{
			return;
		}
		
		Vector3 spawnPos = this.transform.position;
		GameObject SpawnBossMob = SceneManager.GetSpawnManagerScript().MobObjectArray[MobType];
	
		GameObject go = (GameObject)Instantiate(SpawnBossMob, 
					spawnPos, 
					Quaternion.identity);
		
		BossScript bs = go.GetComponent<BossScript>();
		bs.MobIndex = MobType;
		
		bs.InitMonster();
		bs.OnSpawn();
		
		bs.SetPosition( new Vector3(0,0,1) );
		
		// Outside infinity mode, a boss spawned in the map's finishing round is marked final;
		// Update stops all spawning once GamePlay reports FinalBossDead.
		if(GamePlay.InfinityMode == false)
		{
			if(GamePlay.Instance().CurrentRoundCount 
			== SingletonCShap<MapData>.Instance.GetFinishRound(GamePlay.Instance().CurrentMapIndex))
			{
				bs.IsFinalBoss = true;
			}
		}
		
		SceneManager.GetEffectManagerScript().OnEff_SpawnMonster(go.transform);;
		
		GamePlay.Instance().IncBossCount();
		
		GamePlay.Instance().MagneticItemEnable = false;
		
		if(SceneManager.GUIManager)
			SceneManager.GetGUIManagerScript().ShowSprite(
						GUI_InGame_ItemActive.ITEM_ACTIVE.BOSS_SPAWN);
	}
}
