// Stand-in for the NGUI plug-in's UITextList: keeps the last maxEntries added paragraphs and shows them in textLabel
// (the first UILabel below it when unset).
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int maxEntries = 50;

    private List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        mParagraphs.Add(text);
        if (mParagraphs.Count > maxEntries)
        {
            mParagraphs.RemoveAt(0);
        }
        if (textLabel == null)
        {
            textLabel = GetComponentInChildren<UILabel>();
        }
        if (textLabel != null)
        {
            textLabel.text = string.Join("\n", mParagraphs.ToArray());
        }
    }
}
