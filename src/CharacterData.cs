/*
 * Loads the character table once from the scene's CSV asset into an array and into a dictionary
 * keyed by ItemID, behind one lazily created instance. ParseCharacter must run before GetCharType
 * or GetItemID, because both read the array and treat a row index as the character type.
 */
using System.Collections.Generic;

/// <summary>
/// Character table from the scene's csvCharacter. Rows are in type order: 0-4 are the player
/// characters, the rest mercenaries. Data finds the same rows by item ID.
/// </summary>
public class CharacterData
{
    public enum CHAR_TYPE
    {
        KERORO = 0,
        GIRORO,
        TAMAMA,
        KURURU,
        DORORO
    }

    /// <summary>
    /// CSVTable.Read fills these fields by matching header names to field names. A column whose
    /// header matches no field is skipped, and an empty cell leaves the field at its default.
    /// </summary>
    public struct sCharacter
    {
        public uint ItemID;
        public string NameKor;
        public string Desc;
        public float MaxHP;
        public float MoveSpeed;
        public float Attack;
        public float Defense;
        public int PassiveSkillIndex;       // -1 : 없음
        public int ActiveSkillIndex;
        public int ActiveSkillIndex2;
        public int AtkType;                 // 용병 추격 대기 종류 (0, 1, 2)
        public int WeaponIndex;             // 용병이 쓰는 무기

        public string _shootRifleClipName;
        public string _runRifleClipName;
        public string _idleRifleClipName;
        public string _deathRifleClipName;
        public string _rollRifleClipName;
        public string _shootMachinegunClipName;
        public string _runMachinegunClipName;
        public string _idleMachinegunClipName;
        public string _deathMachinegunClipName;
        public string _rollMachinegunClipName;
        public string _shootRocketClipName;
        public string _runRocketClipName;
        public string _idleRocketClipName;
        public string _deathRocketClipName;
        public string _rollRocketClipName;
        public string _attackMelee_A_ClipName;
        public string _attackMelee_B_ClipName;
        public string _attackMelee_C_ClipName;
        public string _attackMelee_D_ClipName;
        public string _runItemClipName;
        public string _idleItemClipName;
        public string _deathItemClipName;
        public string _rollItemClipName;
        public string _throwItemClipName;
        public string _DropClipName;
        public string _SkillClipName;
    }

    public struct sAttackEvent
    {
        public float time;
        public string aniclipName;
    }

    private static CharacterData instance;

    public sCharacter[] Character;
    public Dictionary<uint, sCharacter> Data;

    /// <summary>
    /// Set only after the dictionary is filled, so later calls to ParseCharacter return early.
    /// </summary>
    private bool parseComplete;

    public static CharacterData Instance()
    {
        if (instance == null)
            instance = new CharacterData();
        return instance;
    }

    public void ParseCharacter()
    {
        if (parseComplete)
            return;

        Character = CSVTable.Read<sCharacter>(Singleton<SceneManager>.Instance.csvCharacter.text);
        Data = new Dictionary<uint, sCharacter>();
        // Add throws on a duplicate ItemID. The throw comes before parseComplete is set, so a
        // later call reads the table again.
        foreach (sCharacter character in Character)
            Data.Add(character.ItemID, character);
        parseComplete = true;
    }

    /// <summary>
    /// The character type of an item ID, or -1 when no row has it.
    /// </summary>
    public int GetCharType(uint itemID)
    {
        // Linear scan that returns the first matching row. For example, an ItemID found in row 2
        // gives 2, which is TAMAMA.
        for (int i = 0; i < Character.Length; i++)
        {
            if (Character[i].ItemID == itemID)
                return i;
        }
        return -1;
    }

    public uint GetItemID(int charType)
    {
        // Returns 0 for an out-of-range type, including the -1 that GetCharType gives for an
        // unknown ID.
        if (charType < 0 || charType >= Character.Length)
            return 0;
        return Character[charType].ItemID;
    }
}
