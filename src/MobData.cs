/// <summary>
/// Monster table from the scene's csvMonster. A mob index is (map ResID - 1001) * 6 + slot:
/// slots 0-3 are normal mobs, 4 and 5 bosses. Infinity mode uses the first block.
/// </summary>
public class MobData
{
    public struct sMob
    {
        public uint MobID;
        public string NameKor;
        public float MaxHP;
        public float MoveSpeed;
        public float AttackDamage;
        public float AttackRange;
        public float AttackDelay;
        public float Defense;
        public WeaponData.ATTACK_TYPE AttackType;   // MELEE or RANGE
        public bool NoMove;
        public int Score;
        public int Gold;
        public bool SkillUse;
        public int SkillDelay;
        public bool Blowup;
        public int BulletCnt;
        public float BulletSpeed;

        public string _runClipName;
        public string _idleClipName;
        public string _deathClipName;
        public string _attackClipName;
        public string _specialAttackClipName;
        public string _blowupClipName;
        public string _spawnClipName;
    }

    private static MobData instance;

    public sMob[] MobArray;
    public bool MonsterParseComplete;

    public static MobData Instance()
    {
        if (instance == null)
            instance = new MobData();
        return instance;
    }

    public void ParseMobTable()
    {
        if (MonsterParseComplete)
            return;

        MobArray = CSVTable.Read<sMob>(Singleton<SceneManager>.Instance.csvMonster.text);
        MonsterParseComplete = true;
    }
}
