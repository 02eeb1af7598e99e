using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Reads comma separated text into an array with one element per row, filling the public fields
/// that the header row names. Columns without a field are skipped and empty cells keep the default.
/// </summary>
public class CSVTable
{
    public static T[] Read<T>(string text) where T : new()
    {
        List<string[]> rows = CSVReader.SplitCsvGrid(text);
        T[] table = new T[rows.Count > 0 ? rows.Count - 1 : 0];
        for (int r = 1; r < rows.Count; r++)
        {
            // Boxed once, so SetValue also works on structs.
            object row = new T();
            for (int c = 0; c < rows[0].Length && c < rows[r].Length; c++)
            {
                FieldInfo field = typeof(T).GetField(rows[0][c].Trim());
                if (field == null || rows[r][c].Length == 0)
                    continue;
                Type type = field.FieldType;
                string value = type == typeof(string) ? rows[r][c] : rows[r][c].Trim();
                field.SetValue(row, type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            table[r - 1] = (T)row;
        }
        return table;
    }
}
