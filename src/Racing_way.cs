/*
 * Racing_wayConfig describes one road piece. Its angle is the yaw that Road.FN_Init applies, and
 * nextID lists the ids RoadManager may place after it. Racing_wayConfigTable loads these rows via
 * Load and ConfigProcess, keyed by id, and GetConfigById returns null for a missing id.
 */
using System.Collections.Generic;

public class Racing_wayConfig
{
    public int id;
    public string description;
    public int angle;
    public int[] nextID;
    public int score;
    public string res_scenes;
}

public class Racing_wayConfigTable
{
    /// <summary>
    /// 表内容
    /// </summary>
    private Dictionary<int, Racing_wayConfig> m_configs = new Dictionary<int, Racing_wayConfig>();
    public Racing_wayConfigTable()
    {
    }

    /// <summary>
    /// 获取表内容
    /// </summary>
    public Dictionary<int, Racing_wayConfig> configs
    {
        get { return m_configs; }
    }

    public Racing_wayConfig GetConfigById(int cid)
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
        if (row.Length < 6)
        {
            return null;
        }

        RowHelper rh = new RowHelper(row);
        Racing_wayConfig config = new Racing_wayConfig();
        config.id = CSVUtility.ToInt(rh.Read());
        config.description = rh.Read();
        config.angle = CSVUtility.ToInt(rh.Read());
        // nextID is sized by rh.ReadCount() and filled by index. The discarded Read that follows
        // moves rh on one cell, so score and res_scenes come from the next columns.
        config.nextID = new int[rh.ReadCount()];
        for (int i = 0; i < rh.ReadCount(); ++i)
        {
            config.nextID[i] = CSVUtility.ToInt(rh.ReadValueByArray(i));
        }
        rh.Read();
        config.score = CSVUtility.ToInt(rh.Read());
        config.res_scenes = rh.Read();

        return config;
    }

    public void Load()
    {
        CSVReader reader = new CSVReader();
        reader.LoadText("Config/Racing_way.txt", 2);
        int rows = reader.GetRowCount();
        for (int r = 0; r < rows; ++r)
        {
            string[] row = reader.GetRow(r);
            Racing_wayConfig row_cell = ConfigProcess(row) as Racing_wayConfig;
            // Dictionary.Add throws on a repeated id. RoadManager looks pieces up by these ids
            // directly.
            configs.Add(row_cell.id, row_cell);
        }
    }
}
