/*
 * Splits text into lines and lines into fields with a small state machine: a quote flag toggles on
 * each lone quote, commas split fields only outside quotes, and a doubled quote inside quotes
 * gives one quote character. SplitCsvGrid splits on newlines, drops blank lines and passes each
 * remaining line to SplitCsvLine.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits comma separated text; a quoted field may hold commas and doubled quotes.
/// </summary>
public class CSVReader
{
    public static string[] SplitCsvLine(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        line = line.TrimEnd('\r');
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                // For example "a""b",c gives the fields a"b and c.
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                    quoted = false;
                else
                    field.Append(c);
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Length = 0;
            }
            else
                field.Append(c);
        }
        // The last field is always added, so "a," gives two fields and an empty line gives one
        // empty field.
        fields.Add(field.ToString());
        return fields.ToArray();
    }

    /// <summary>
    /// The non-blank lines of a text, each split into its fields.
    /// </summary>
    public static List<string[]> SplitCsvGrid(string text)
    {
        List<string[]> rows = new List<string[]>();
        foreach (string line in text.Split('\n'))
        {
            if (line.Trim().Length > 0)
                rows.Add(SplitCsvLine(line));
        }
        return rows;
    }
}
