/// <summary>
/// Story traps from the scene's csvTrigger. Each row fires once, when the map group and round
/// match; parsing again clears the Fire flags.
/// </summary>
public class TriggerData
{
    public struct sTrigger
    {
        public int MapGroupID;
        public int Round;
        public int Type;            // MapManager.TYPE : 0 ROLLER, 1 DRUM, 2 METEOROID
        public int StartIdx;        // 0 - 7
        public int FinishIdx;       // 0 - 7
        public float StartTime;
        public float MoveSpeed;
        public float SpawnTime;
        public int Damage;
        public float Splash;
        public bool Fire;
    }

    private static TriggerData instance;

    public sTrigger[] Trigger;
    public int Max_Trigger;

    public static TriggerData Instance()
    {
        if (instance == null)
            instance = new TriggerData();
        return instance;
    }

    public void ParseTrigger()
    {
        Trigger = CSVTable.Read<sTrigger>(Singleton<SceneManager>.Instance.csvTrigger.text);
        Max_Trigger = Trigger.Length;
    }
}
