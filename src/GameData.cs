/*
 * Turns comma-separated text assets into static lookup tables of typed records keyed by ID.
 * Record<R>.Load reads a table once, matches each header cell to a public property of R by name
 * and converts each cell by reflection. GetData, isExists, GetCount and Keys then read that shared
 * static table. The protected wrappers reach the Record closed over T's nested Data type by
 * reflection, so a subclass can use it without naming it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A game table: each subclass loads its rows once into a Record table keyed by ID. The files are
/// comma separated text under Resources, a header row of property names first.
/// </summary>
public abstract class GameData<T> : SingletonCShap<T> where T : class, new()
{
    public abstract void Load();

    public class Record<R> where R : Record<R>, new()
    {
        public delegate void ExtraFunc(ref R data);

        /// <summary>
        /// There is one table per closed Record type; null means Load has not run yet.
        /// </summary>
        private static Dictionary<uint, R> table;
        private static List<uint> keys = new List<uint>();

        public uint ID { get; private set; }

        public static void Load(string path)
        {
            Load(path, null);
        }

        /// <summary>
        /// Reads the table the first time only; func sees each row in file order.
        /// </summary>
        public static void Load(string path, ExtraFunc func)
        {
            // The table is created before the asset is read, so a missing asset, or a cell that
            // fails to convert, leaves an empty or partial table that is never reloaded.
            if (table != null)
                return;
            table = new Dictionary<uint, R>();

            TextAsset text = Resources.Load(path, typeof(TextAsset)) as TextAsset;
            if (text == null)
            {
                Debug.LogError("table not found: " + path);
                return;
            }

            List<string[]> rows = CSVReader.SplitCsvGrid(text.text);
            // Row 0 is the header. Cells past the end of a short row keep their defaults, and a
            // repeated ID makes Add throw.
            for (int r = 1; r < rows.Count; r++)
            {
                R data = new R();
                for (int c = 0; c < rows[0].Length && c < rows[r].Length; c++)
                    SetField(data, rows[0][c].Trim(), rows[r][c]);
                table.Add(data.ID, data);
                keys.Add(data.ID);
                // This runs after the row is stored, so assigning a new object to data does not
                // replace the stored entry.
                if (func != null)
                    func(ref data);
            }
        }

        static void SetField(R data, string column, string value)
        {
            PropertyInfo prop = typeof(R).GetProperty(column, BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || value.Length == 0)
                return;
            // The property is fetched again from its declaring type, so a non-public setter
            // declared there, such as ID's, can be called.
            prop = prop.DeclaringType.GetProperty(column, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            Type type = prop.PropertyType;
            // Strings keep their spaces; other cells are trimmed and parsed with the invariant
            // culture, so "1.5" reads as a float.
            object converted = type.IsEnum ? Enum.Parse(type, value.Trim())
                : Convert.ChangeType(type == typeof(string) ? value : value.Trim(), type, CultureInfo.InvariantCulture);
            prop.SetValue(data, converted);
        }

        public static bool isExists(uint id)
        {
            return table != null && table.ContainsKey(id);
        }

        public static R GetData(uint id)
        {
            R data;
            return table != null && table.TryGetValue(id, out data) ? data : null;
        }

        public static int GetCount()
        {
            return table == null ? 0 : table.Count;
        }

        public static IEnumerable<uint> Keys
        {
            get { return keys; }
        }
    }

    // The table of the subclass's own nested Data record, for the subclasses that call it unqualified.
    static Type DataRecord
    {
        // T must declare a public nested type named Data; it is looked up again on every wrapper
        // call.
        get { return typeof(GameData<>.Record<>).MakeGenericType(typeof(T), typeof(T).GetNestedType("Data")); }
    }

    protected void Load(string path)
    {
        DataRecord.GetMethod("Load", new Type[] { typeof(string) }).Invoke(null, new object[] { path });
    }

    protected static dynamic GetData(uint id)
    {
        return DataRecord.GetMethod("GetData").Invoke(null, new object[] { id });
    }

    protected static bool isExists(uint id)
    {
        return (bool)DataRecord.GetMethod("isExists").Invoke(null, new object[] { id });
    }

    protected static IEnumerable<uint> Keys
    {
        get { return (IEnumerable<uint>)DataRecord.GetProperty("Keys").GetValue(null); }
    }
}
