/// <summary>
/// Skill table from the scene's csvSkill, one row per SkillManager.SKILL index (0-34). Percent and
/// cool time have a column per mercenary grade 1-5; percents are whole numbers (10 = 10%).
/// </summary>
public class SkillData
{
    public struct sSkill
    {
        public string Name;
        public string Desc;         // {0} : 등급별 퍼센트나 쿨타임
        public float Range;
        public float UseTime;
        public float Percent1;
        public float Percent2;
        public float Percent3;
        public float Percent4;
        public float Percent5;
        public float CoolTime1;
        public float CoolTime2;
        public float CoolTime3;
        public float CoolTime4;
        public float CoolTime5;

        internal float Percent(int grade)
        {
            return new float[] { Percent1, Percent2, Percent3, Percent4, Percent5 }[GradeIndex(grade)];
        }

        internal float CoolTime(int grade)
        {
            return new float[] { CoolTime1, CoolTime2, CoolTime3, CoolTime4, CoolTime5 }[GradeIndex(grade)];
        }

        static int GradeIndex(int grade)
        {
            if (grade < 1)
                return 0;
            if (grade > 5)
                return 4;
            return grade - 1;
        }
    }

    private static SkillData instance;

    public sSkill[] Skill;

    private bool parseComplete;

    public static SkillData Instance()
    {
        if (instance == null)
            instance = new SkillData();
        return instance;
    }

    public void ParseSkill()
    {
        if (parseComplete)
            return;

        Skill = CSVTable.Read<sSkill>(Singleton<SceneManager>.Instance.csvSkill.text);
        parseComplete = true;
    }

    /// <summary>
    /// The skill's percent as a fraction (0.1 for 10%), at the grade of the mercenary whose passive
    /// or active skill it is and who has it switched on; grade 1 when none does (a player's own
    /// passive).
    /// </summary>
    public float GetPercentByIndex(int skill)
    {
        int grade = 1;
        for (int slot = 0; slot < 2; slot++)
        {
            if (GamePlay.Instance().UseSkillList[slot, skill] &&
                (GamePlay.Instance().SubChar[slot].PassiveSkillIndex == skill || GamePlay.Instance().SubChar[slot].ActiveSkillIndex == skill))
            {
                int slotGrade = (int)GamePlay.Instance().GetMercenaryGrade(slot);
                if (slotGrade > grade)
                    grade = slotGrade;
            }
        }
        return Skill[skill].Percent(grade) / 100f;
    }

    /// <summary>
    /// Cool time in seconds of a skill used by the mercenary in the given slot, at its grade.
    /// </summary>
    public float GetCoolTimeByIndex(int subCharSlot, int skill)
    {
        return Skill[skill].CoolTime((int)GamePlay.Instance().GetMercenaryGrade(subCharSlot));
    }

    public float GetLabelPercentByIndex(int skill, int grade)
    {
        return Skill[skill].Percent(grade);
    }

    public float GetLabelCooltimeByIndex(int skill, int grade)
    {
        return Skill[skill].CoolTime(grade);
    }
}
