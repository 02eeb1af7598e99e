using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Round tables: the story rounds from the scene's csvRoundStory files, 20 rounds per map block
/// in ResID order (row (ResID - 1001) * 20 + round - 1), and the infinity rounds from
/// csvRoundInfinity. Each CSV row is one spawn point of a round; rows of one round follow each
/// other.
/// </summary>
public class SpawnData
{
    public struct sSpawnMob
    {
        public int MobType;         // 몹 인덱스, -1 : 없음
        public int Percent;         // 10 단위, 합계 100 이하
    }

    public struct sSpawn
    {
        public int SpawnIndex;      // 스폰 위치 (0 - 8)
        public int MobCnt;
        public float timeStart;
        public float timeDelay;
        public sSpawnMob[] SpawnMob;
    }

    public struct sRound
    {
        public int spawnMax;
        public float timeRound;
        public sSpawn[] Spawn;
    }

    struct sRow
    {
        public int Round;
        public float TimeRound;
        public int SpawnIndex;
        public int MobCnt;
        public float TimeStart;
        public float TimeDelay;
        public int MobType1;
        public int Percent1;
        public int MobType2;
        public int Percent2;
        public int MobType3;
        public int Percent3;
    }

    private static SpawnData instance;

    private sRound[] storyRound;
    private sRound[] infinityRound;

    private bool parseComplete;

    /// <summary>
    /// Picked when read, because the tutorial parses before it switches to infinity mode.
    /// </summary>
    public sRound[] Round
    {
        get { return GamePlay.InfinityMode ? infinityRound : storyRound; }
    }

    public static SpawnData Instance()
    {
        if (instance == null)
            instance = new SpawnData();
        return instance;
    }

    public void ParseSpawn()
    {
        if (parseComplete)
            return;

        List<sRound> rounds = new List<sRound>();
        foreach (TextAsset csv in Singleton<SceneManager>.Instance.csvRoundStory)
            AddRounds(rounds, csv.text);
        storyRound = rounds.ToArray();

        rounds.Clear();
        AddRounds(rounds, Singleton<SceneManager>.Instance.csvRoundInfinity.text);
        infinityRound = rounds.ToArray();
        parseComplete = true;
    }

    static void AddRounds(List<sRound> rounds, string text)
    {
        sRow[] rows = CSVTable.Read<sRow>(text);
        int first = 0;
        while (first < rows.Length)
        {
            int last = first;
            while (last + 1 < rows.Length && rows[last + 1].Round == rows[first].Round)
                last++;

            sRound round = new sRound();
            round.spawnMax = last - first + 1;
            round.timeRound = rows[first].TimeRound;
            round.Spawn = new sSpawn[round.spawnMax];
            for (int i = 0; i < round.spawnMax; i++)
            {
                sRow row = rows[first + i];
                round.Spawn[i].SpawnIndex = row.SpawnIndex;
                round.Spawn[i].MobCnt = row.MobCnt;
                round.Spawn[i].timeStart = row.TimeStart;
                round.Spawn[i].timeDelay = row.TimeDelay;
                round.Spawn[i].SpawnMob = new sSpawnMob[3];
                round.Spawn[i].SpawnMob[0] = Mob(row.MobType1, row.Percent1);
                round.Spawn[i].SpawnMob[1] = Mob(row.MobType2, row.Percent2);
                round.Spawn[i].SpawnMob[2] = Mob(row.MobType3, row.Percent3);
            }
            rounds.Add(round);
            first = last + 1;
        }
    }

    static sSpawnMob Mob(int mobType, int percent)
    {
        sSpawnMob mob = new sSpawnMob();
        mob.MobType = mobType;
        mob.Percent = percent;
        return mob;
    }
}
