/*
 * Loads the experience table and maps an experience total to the row reached. The per-row load
 * callback files every row in a SortedList keyed by its Exp threshold, and the class, level,
 * sprite and bonus getters all resolve through GetData with fixed fallbacks. GetExp instead reads
 * a row by its ID.
 */
using System.Collections;
using System.Collections.Generic;

public class ExpData : GameData<ExpData>
{
    public class Data : Record<Data>
    {
        public string Class { get; private set; }
        public uint Level { get; private set; }
        public uint Exp { get; private set; }
        public string SpriteName { get; private set; }
        public uint Bonus { get; private set; }
    }

    public const uint MAX_LEVEL = 20;

    private SortedList<uint, Data> list;

    public override void Load()
    {
        Record<Data>.Load("Tables/MKRP_ExpTable", ExtraFunction);
    }

    internal void ExtraFunction(ref Data data)
    {
        if (list == null)
            list = new SortedList<uint, Data>(new ReverseComparer<uint>());

        // SortedList.Add throws on a duplicate key, so two rows sharing one Exp value make loading
        // fail.
        list.Add(data.Exp, data);
    }

    Data GetData(uint exp)
    {
        // Returns the first row, in ReverseComparer order, whose threshold is at or below exp. The
        // list is null until Load has run.
        foreach(var item in list)
        {
            if (item.Value.Exp <= exp)
                return item.Value;
        }

        return null;
    }

    public string GetClass(uint exp)
    {
        var data = GetData(exp);

        if (data != null)
            return data.Class;

        return string.Empty;
    }

    public uint GetLevel(uint exp)
    {
        var data = GetData(exp);

        if (data != null)
            return data.Level;

        // A total that reaches no row counts as level 1, while the string getters fall back to
        // empty and the bonus to 0.
        return 1;
    }

    public string GetSpriteName(uint exp)
    {
        var data = GetData(exp);

        if (data != null)
            return data.SpriteName;

        return string.Empty;
    }

    public uint GetBonus(uint exp)
    {
        var data = GetData(exp);

        if (data != null)
            return data.Bonus;

        return 0;
    }

    public uint GetExp(uint id)
    {
        if (Record<Data>.isExists(id))
            return Record<Data>.GetData(id).Exp;

        return 0;
    }
}
