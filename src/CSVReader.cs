using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a config table from Resources: tab-separated rows after headRows header rows; blank lines
/// are skipped.
/// </summary>
public class CSVReader
{
    private List<string[]> m_rows = new List<string[]>();

    public void LoadText(string path, int headRows)
    {
        m_rows.Clear();
        // Resources paths carry no extension.
        int dot = path.LastIndexOf('.');
        TextAsset asset = Resources.Load<TextAsset>(dot > 0 ? path.Substring(0, dot) : path);
        if (asset == null)
        {
            Debug.LogError("CSVReader,LoadText, not found: " + path);
            return;
        }
        int skipped = 0;
        foreach (string line in asset.text.Split('\n'))
        {
            string row = line.TrimEnd('\r');
            if (row.Trim().Length == 0)
                continue;
            if (skipped < headRows)
            {
                skipped++;
                continue;
            }
            m_rows.Add(row.Split('\t'));
        }
    }

    public int GetRowCount()
    {
        return m_rows.Count;
    }

    public string[] GetRow(int r)
    {
        return m_rows[r];
    }
}
