/*
 * Keeps the four newest lines and shows them in one Text, oldest first and separated by newlines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LootJournal : MonoBehaviour
{
    public Text text;

    // The last few lines stay shown.
    private List<string> lines = new List<string>();

    public void AddText(string line, bool flag)
    {
        lines.Add(line);
        if (lines.Count > 4) lines.RemoveAt(0);
        text.text = string.Join("\n", lines.ToArray());
    }
}
