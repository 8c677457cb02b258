/*
 * Keeps difficulty rows in a dictionary keyed by id. Load passes each CSVReader row to
 * ConfigProcess and adds the parsed config. GetConfigById returns null for an id that is not
 * present.
 */
using System.Collections.Generic;

public class Racing_difficultyConfigTable
{
    /// <summary>
    /// 表内容
    /// </summary>
    private Dictionary<int, Racing_difficultyConfig> m_configs = new Dictionary<int, Racing_difficultyConfig>();
    public Racing_difficultyConfigTable()
    {
    }

    /// <summary>
    /// 获取表内容
    /// </summary>
    public Dictionary<int, Racing_difficultyConfig> configs
    {
        get { return m_configs; }
    }

    public Racing_difficultyConfig GetConfigById(int cid)
    {
        if (m_configs.ContainsKey(cid))
        {
            return m_configs[cid];
        }
        return null;
    }

    /// <summary>
    /// 二次处理
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    public object ConfigProcess(string[] row)
    {
        if (row.Length < 4)
        {
            return null;
        }

        RowHelper rh = new RowHelper(row);
        Racing_difficultyConfig config = new Racing_difficultyConfig();
        config.id = CSVUtility.ToInt(rh.Read());
        config.description = rh.Read();
        config.length = CSVUtility.ToInt(rh.Read());
        // The array is sized by rh.ReadCount() and filled by index with ReadValueByArray. The Read
        // after the loop is discarded, so its only use is to move rh on by one cell.
        config.wayID = new int[rh.ReadCount()];
        for (int i = 0; i < rh.ReadCount(); ++i)
        {
            config.wayID[i] = CSVUtility.ToInt(rh.ReadValueByArray(i));
        }
        rh.Read();

        return config;
    }

    public void Load()
    {
        CSVReader reader = new CSVReader();
        reader.LoadText("Config/Racing_difficulty.txt", 2);
        int rows = reader.GetRowCount();
        for (int r = 0; r < rows; ++r)
        {
            string[] row = reader.GetRow(r);
            Racing_difficultyConfig row_cell = ConfigProcess(row) as Racing_difficultyConfig;
            // Dictionary.Add throws on a repeated key, so each id may appear only once in the file
            // and Load must run only once per table.
            configs.Add(row_cell.id, row_cell);
        }
    }
}
