/*
 * Walks an array of rows by one index; Read returns the current row and advances, while ReadCount
 * and ReadValueByArray look at the current row's '|'-separated fields without advancing.
 */
using System;

public class RowHelper
{
    private string[] rows;

    private int idx;

    public RowHelper(string[] rs)
    {
        this.rows = rs;
        this.idx = 0;
    }

    public string Read()
    {
        return rows[idx++];
    }

    public int ReadCount()
    {
        int length = 0;

        // A row starting with '|' counts as 0 fields; otherwise the count is the split length, so
        // "3|5|7" gives 3.
        if (rows[idx].IndexOf('|') != 0)
        {
            string[] sArray = rows[idx].Split('|');
            for (int i = 0; i < sArray.Length; i++)
            {
                length++;
            }
        }
        return length;
    }

    public string ReadValueByArray(int index)
    {
        string[] sArray = rows[idx].Split('|');
        return sArray[index];
    }
}
