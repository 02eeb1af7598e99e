/*
 * Drives enemy spawning during play. InitSpawnManager optionally parses the spawn table, then
 * creates nine spawn points. While the game is running, Update runs the table-driven round cycle:
 * start a round, count time while its spawn points release mobs, then score and close it once
 * every listed point is finished and no mob or boss is left. Alongside this, when UseRandomMob is
 * set, it schedules one delayed random pop at a time, reusing a ten-slot pool. The round number,
 * the current map's resource ID and InfinityMode together choose both the spawn-table row and the
 * random mob prefabs.
 */
using System;
using UnityEngine;

public class SpawnManager : Singleton<SpawnManager>
{
    public GameObject[] MobObjectArray;
    public bool IsAllMobSpawnedRound;
    public bool IsWaveTime;
    public GameObject MobSpawn;

    private bool bBoss;
    private bool bSubBoss;

    private float timeRound;

    public GameObject Mob_Dangl_Death;
    public float RemainTime;

    private float WaveAccumTime;
    /// <summary>
    /// One entry per map spawn position, filled by CreateSpawn and indexed by the table's
    /// SpawnIndex.
    /// </summary>
    private GameObject[] Spawn = new GameObject[9];
    
    private const int MAX_RANDOM_MOB = 10;
    public bool UseRandomMob;
    private GameObject[] RandomMobArray = new GameObject[MAX_RANDOM_MOB];
    private bool EnablePop = true;
    /// <summary>
    /// Random mobs are instantiated far from the play area and then deactivated, so they stay out
    /// of sight until InvokePopRandomMob moves them.
    /// </summary>
    private Vector3 vInitMobPos = new Vector3(100f, 100.0f, 100.0f);
	private int MobArrayIndex;
	private float remainTime;




    void Start()
    {
    }

    public void InitSpawnManager()
    {
        if (GamePlay.Instance().UseSpawnTable)
        {
            SpawnData.Instance().ParseSpawn();
        }
        CreateSpawn();
    }

    GameObject CreateRandomMob()
    {
        // Each map owns a block of six prefabs in MobObjectArray, and only the first four of each
        // block are picked here. For example, resource ID 1002 gives mapIndex 1 and indexes 6 to
        // 9. InfinityMode always uses block 0.
        uint mapIndex;
        if (GamePlay.InfinityMode) {
		    mapIndex = 0;
		}
		else {
		    mapIndex = SingletonCShap<MapData>.Instance.GetResID (SceneManager.GetMapManagerScript ().CurrentMapIndex) - 1001;
		}
        int rnd = UnityEngine.Random.Range(0, 4);
        uint index = (uint)(mapIndex * 6 + rnd);

        GameObject mob =
            (GameObject)GameObject.Instantiate(MobObjectArray[index], vInitMobPos, Quaternion.identity);

        mob.GetComponent<MobScript>().MobIndex = (int)index;
        mob.GetComponent<MobScript>().IsRandomMob = true;
        mob.SetActive(false);
        return mob;
    }

    /// <summary>
    /// This reuses the RandomMobArray entries as a ring instead of instantiating a new mob per pop;
    /// each entry is created on its first pop. It resets EnablePop, so Update can schedule the next pop.
    /// </summary>
    void InvokePopRandomMob()
    {		
        float range = 7f;
        Vector3 pos;
        pos = Vector3.zero;
        pos.x = UnityEngine.Random.Range(-range, range);
        pos.y = 0.1f;
        pos.z = UnityEngine.Random.Range(-range, range);

        if (RandomMobArray[MobArrayIndex] == null)
        {
            RandomMobArray[MobArrayIndex] = CreateRandomMob();
        }
        GameObject mob = RandomMobArray[MobArrayIndex];
        mob.SetActive(true);
        mob.transform.position = pos;
        mob.GetComponent<MobScript>().InitMonster();
        mob.GetComponent<MobScript>().OnSpawn();
        //Eff_Spawn EFFECT
        SceneManager.GetEffectManagerScript().OnEff_SpawnMonster(mob.transform);

        GamePlay.Instance().IncMobCount();
        MobArrayIndex += 1;
        if (MobArrayIndex >= MAX_RANDOM_MOB)
        {
            MobArrayIndex = 0;
        }
        EnablePop = true;
    }

    public void CreateSpawn()
    {
        MapManager mapMgr = SceneManager.GetMapManagerScript();
        if (mapMgr)
        {
            Vector3 pos;
            // Nine spawn points are built from the map's positions. Without a map manager, none
            // are created and Spawn keeps null entries.
            for (int ii = 0; ii < 9; ii++)
            {
                pos = mapMgr.GetMobSpawnPos(ii);

                Spawn[ii] = (GameObject)GameObject.Instantiate(MobSpawn, pos, Quaternion.identity);
                Spawn[ii].GetComponent<Spawn>().Index = ii;
                Spawn[ii].GetComponent<Spawn>().UseTable = GamePlay.Instance().UseSpawnTable;
            }
        }
    }

    void Update()
    {
        // Nothing spawns outside active play, in the tutorial, or when the NoMob option is set.
        if (false == GamePlay.Instance().IsGamePlaying)
            return;
		
		if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
			return;
		
		if (GameOption.NoMob)
			return;
		
        if (GamePlay.Instance().UseSpawnTable)
        {
            UpdateUseSpawnTable();

            if((GamePlay.RESULT_TYPE.NONE == GamePlay.Instance().eResultType) && UseRandomMob)
            {
                float minTime = 3f;
                float maxTime = 5f;
                // For the first 7 seconds of fury mode, pops come every 0 to 1 seconds instead of
                // every 3 to 5.
                if (GamePlay.Instance().PlayerFuryMode && GamePlay.Instance().FuryModeAccumTime < 7.0f)
                {
                    minTime = 0f;
                    maxTime = 1f;
                }

                // EnablePop stays false until the invoked pop runs, so at most one pop is pending
                // at a time.
                if (EnablePop)
                {
                    float rndTime = UnityEngine.Random.Range(minTime, maxTime);
                    Invoke("InvokePopRandomMob", rndTime);
                    EnablePop = false;
                }
            }
        }
    }

    private void UpdateUseSpawnTable()
    {
        // Once the final round has been reached and everything is cleared, this returns before the
        // code below can start another round.
        if(GamePlay.Instance().CurrentRoundCount >= GamePlay.Instance().FinalRoundCount)
        {
            int remain = GamePlay.Instance().GetMobCount() + GamePlay.Instance().GetBossCount();
            if (remain == 0 && IsAllMobSpawnedRound == true)
            {
                IsWaveTime = false;
                return;
            }
        }

        RemainTime = timeRound - WaveAccumTime;
        // Losing by timeout needs all of the round's mobs to be spawned and the timeout option to
        // be on.
        if (IsAllMobSpawnedRound && RemainTime <= 0 && GameOption.ActiveTimeOut)
        {
            GamePlay.Instance().eResultType = GamePlay.RESULT_TYPE.LOSE;
        }

        if (IsWaveTime)
        {
            WaveAccumTime += Time.deltaTime;

            int remain = GamePlay.Instance().GetMobCount() + GamePlay.Instance().GetBossCount();
            if (remain == 0 && IsAllMobSpawnedRound)
            {
                // The seconds left become the time score, at 10 points per second. For example,
                // timeRound 60 and 45.3 s used leave 14.7 s, which gives 147 points. An overrun
                // gives a negative score, which is skipped.
                remainTime = timeRound - WaveAccumTime;
								
                float score = remainTime * 10;
                if (score > 0)
                {
                    GamePlay.Instance().IncTimeSocre((uint)score);
                }
                WaveAccumTime = 0f;

                IsWaveTime = false;
                IsAllMobSpawnedRound = false;
            }

            uint roundIndex = GetRealRound();
            int cnt = (int)SpawnData.Instance().Round[roundIndex - 1].spawnMax;

			// Stops at the first active spawn point that still has mobs to release. A finished
			// point is deactivated, so later frames skip it and the flag keeps its last value.
			for(int ii = 0; ii < cnt; ii++)
			{
                int idx = (int)SpawnData.Instance().Round[roundIndex - 1].Spawn[ii].SpawnIndex;
				if(Spawn[idx].GetComponent<Spawn>().Active)
				{
					if(!Spawn[idx].GetComponent<Spawn>().IsAllMobSpawned)
					{
						IsAllMobSpawnedRound = false;
						break;
					}
					else
					{
						IsAllMobSpawnedRound = true;
						Spawn[idx].GetComponent<Spawn>().Active = false;
					}
				}
			}
        }
        else
        {
            // Reached when no wave is running. On the frame after a round clears, this starts the
            // next round: it bumps the round count, loads that round's time limit and arms each
            // listed spawn point with its start time and delay.
            GamePlay.Instance().IncRoundCount();

            SceneManager.GetSoundManagerScript().OnRoundVoice(GamePlay.Instance().MainCharType, transform);

            uint roundIndex = GetRealRound();
            timeRound = SpawnData.Instance().Round[roundIndex - 1].timeRound;

            GameTest.TimeRound = timeRound.ToString();

            int cnt = (int)SpawnData.Instance().Round[roundIndex - 1].spawnMax;
            for(int ii = 0; ii < cnt; ii++)
            {
                int spawnIdx = (int)SpawnData.Instance().Round[roundIndex - 1].Spawn[ii].SpawnIndex;
                float delayTime = SpawnData.Instance().Round[roundIndex - 1].Spawn[ii].timeDelay;
                float startTime = SpawnData.Instance().Round[roundIndex - 1].Spawn[ii].timeStart;

                Spawn[spawnIdx].GetComponent<Spawn>().InitSpawn();
                Spawn[spawnIdx].GetComponent<Spawn>().delayTime = delayTime;
                Spawn[spawnIdx].GetComponent<Spawn>().startTime = startTime;
                Spawn[spawnIdx].GetComponent<Spawn>().Active = true;
            }
            IsWaveTime = true;
        }
    }

    /// <summary>
    /// Gives a 1-based table row. Each map takes 20 rounds, so resource ID 1002 in round 3 gives
    /// 1*20+3 = 23, which is read as Round[22]. InfinityMode uses the raw round count.
    /// </summary>
    private uint GetRealRound()
    {
        uint round = GamePlay.Instance().CurrentRoundCount;

        uint roundOfMap;

        if (GamePlay.InfinityMode)
        {
            roundOfMap = round;
        }
        else
        {     
            uint mapID = SingletonCShap<MapData>.Instance.GetResID(SceneManager.GetMapManagerScript().CurrentMapIndex);
            uint mapOffset = mapID - 1001;  
            roundOfMap = mapOffset * 20 + round;
        }

        return roundOfMap;
    }

    public GameObject GetDanglDeath(Transform trans)
    {
        return (GameObject)GameObject.Instantiate(Mob_Dangl_Death, trans.position, trans.rotation);
    }

    public void BossDead()
    {
        // The magnetic item turns on 8 seconds after a boss death.
        Invoke("EnableMagneticItem", 8.0f);
    }

    void EnableMagneticItem()
    {
        GamePlay.Instance().MagneticItemEnable = true;
    }
}
