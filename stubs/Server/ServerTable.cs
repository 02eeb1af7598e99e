// Stands in for the game's server: its copy of one game data table, read from the same CSV files the
// client ships under Resources (header row = column names, ID first).
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace Server
{
    public class ServerTable
    {
        readonly Dictionary<uint, Dictionary<string, string>> rows = new Dictionary<uint, Dictionary<string, string>>();
        public readonly List<uint> IDs = new List<uint>();

        public ServerTable(string path)
        {
            string file = Path.Combine(UnityEngine.Resources.Root, path + ".csv");
            if (!File.Exists(file))
                return;
            using (TextFieldParser parser = new TextFieldParser(file))
            {
                parser.SetDelimiters(",");
                string[] head = parser.ReadFields();
                while (!parser.EndOfData)
                {
                    string[] cells = parser.ReadFields();
                    uint id;
                    if (cells == null || !uint.TryParse(cells[0], out id))
                        continue;
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int c = 0; c < head.Length && c < cells.Length; c++)
                        row[head[c]] = cells[c];
                    rows[id] = row;
                    IDs.Add(id);
                }
            }
        }

        public bool Has(uint id)
        {
            return rows.ContainsKey(id);
        }

        public string Text(uint id, string column)
        {
            Dictionary<string, string> row;
            string value;
            return rows.TryGetValue(id, out row) && row.TryGetValue(column, out value) ? value : string.Empty;
        }

        public uint Number(uint id, string column)
        {
            uint value;
            return uint.TryParse(Text(id, column), out value) ? value : 0;
        }
    }
}
