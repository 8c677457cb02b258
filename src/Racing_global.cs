/*
 * Racing_globalConfig is one id, desc and value row of the global settings table, which
 * Racing_globalConfigTable loads by id through Load and ConfigProcess. RoadManager reads several
 * entries by fixed id and writes entry 18's value, so these objects are shared and changed at
 * runtime.
 */
using System.Collections.Generic;

public class Racing_globalConfig
{
    public int id;
    public string desc;
    public int value;
}

public class Racing_globalConfigTable
{
    /// <summary>
    /// 表内容
    /// </summary>
    private Dictionary<int, Racing_globalConfig> m_configs = new Dictionary<int, Racing_globalConfig>();
    public Racing_globalConfigTable()
    {
    }

    /// <summary>
    /// 获取表内容
    /// </summary>
    public Dictionary<int, Racing_globalConfig> configs
    {
        get { return m_configs; }
    }

    public Racing_globalConfig GetConfigById(int cid)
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
        // Rows shorter than three cells give null. Cells are read as id, desc, value.
        if (row.Length < 3)
        {
            return null;
        }

        RowHelper rh = new RowHelper(row);
        Racing_globalConfig config = new Racing_globalConfig();
        config.id = CSVUtility.ToInt(rh.Read());
        config.desc = rh.Read();
        config.value = CSVUtility.ToInt(rh.Read());
        return config;
    }

    public void Load()
    {
        CSVReader reader = new CSVReader();
        reader.LoadText("Config/Racing_global.txt", 2);
        int rows = reader.GetRowCount();
        for (int r = 0; r < rows; ++r)
        {
            string[] row = reader.GetRow(r);
            Racing_globalConfig row_cell = ConfigProcess(row) as Racing_globalConfig;
            // A repeated id makes Dictionary.Add throw, so Load must run only once per table.
            configs.Add(row_cell.id, row_cell);
        }
    }
}
