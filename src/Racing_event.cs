/*
 * Racing_eventConfig holds one row of id, desc and value. Racing_eventConfigTable loads the event
 * table in Load, which parses each CSVReader row with ConfigProcess and stores it by id.
 * GetConfigById returns null for an unknown id.
 */
using System.Collections.Generic;

public class Racing_eventConfig
{
    public int id;
    public string desc;
    public int value;
}

public class Racing_eventConfigTable
{
    /// <summary>
    /// 表内容
    /// </summary>
    private Dictionary<int, Racing_eventConfig> m_configs = new Dictionary<int, Racing_eventConfig>();
    public Racing_eventConfigTable()
    {
    }

    /// <summary>
    /// 获取表内容
    /// </summary>
    public Dictionary<int, Racing_eventConfig> configs
    {
        get { return m_configs; }
    }

    public Racing_eventConfig GetConfigById(int cid)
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
        // Rows with fewer than three cells give null instead of a config. The columns are read in
        // the order id, desc, value.
        if (row.Length < 3)
        {
            return null;
        }

        RowHelper rh = new RowHelper(row);
        Racing_eventConfig config = new Racing_eventConfig();
        config.id = CSVUtility.ToInt(rh.Read());
        config.desc = rh.Read();
        config.value = CSVUtility.ToInt(rh.Read());
        return config;
    }

    public void Load()
    {
        CSVReader reader = new CSVReader();
        reader.LoadText("Config/Racing_event.txt", 2);
        int rows = reader.GetRowCount();
        for (int r = 0; r < rows; ++r)
        {
            string[] row = reader.GetRow(r);
            Racing_eventConfig row_cell = ConfigProcess(row) as Racing_eventConfig;
            // Dictionary.Add throws on a repeated id, so ids must be unique and Load must run only
            // once per table.
            configs.Add(row_cell.id, row_cell);
        }
    }
}
