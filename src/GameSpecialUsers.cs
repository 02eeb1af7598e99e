/*
 * Holds a set of numeric user IDs read once from a text resource. Load must run before isExistsID,
 * which only queries that set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSpecialUsers : SingletonCShap<GameSpecialUsers>
{
    private HashSet<ulong> mUserList = null;
    public GameSpecialUsers()
    {
    
    }
    internal void Load(string fileName)
    {
        // Only the first call reads the file; later calls just log the existing count.
        if (this.mUserList == null)
        {
            this.mUserList = new HashSet<ulong>();
            TextAsset text = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;

            string[] lines = text.text.Split(new char[] { '\n' });
            foreach (string s in lines)
            {
                if(string.IsNullOrEmpty(s))
                {
                    // Reading stops at the first empty line, so any IDs after a blank line are
                    // never loaded.
                    break;
                }
                string[] subData = CSVReader.SplitCsvLine(s);
                ulong ID = 0;
                // Lines whose first CSV field is not a ulong are skipped.
                if (!ulong.TryParse(subData[0], out ID))
                {
                    continue;
                }
                this.mUserList.Add(ID);
            }
        }
        Debug.Log(mUserList.Count);
    }
    internal bool isExistsID(ulong ID)
    {
        // This throws if Load has not run yet, because the set is still null.
        return this.mUserList.Contains(ID);
    }
}
