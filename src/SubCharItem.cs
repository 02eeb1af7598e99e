/*
 * Holds one sub-character's type, name, rank, score and in-use flag.
 */
using UnityEngine;
using Network;

public class SubCharItem
{
    public int CharType;
    public string Name;
    public int Rank;
    public int Score;
    public bool bUse;
}
