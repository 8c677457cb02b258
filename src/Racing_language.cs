/*
 * Racing_languageConfig holds an id and three text columns: desc, desc_chinese and desc_en.
 * Racing_languageConfigTable fills its dictionary in Load by passing each CSVReader row to
 * ConfigProcess, and GetConfigById returns null for an absent id.
 */
using System.Collections.Generic;

public class Racing_languageConfig
{
    public int id;
    public string desc;
    public string desc_chinese;
    public string desc_en;
}

public class Racing_languageConfigTable
{
    /// <summary>
    /// 表内容
    /// </summary>
    private Dictionary<int, Racing_languageConfig> m_configs = new Dictionary<int, Racing_languageConfig>();
    public Racing_languageConfigTable()
    {
    }

    /// <summary>
    /// 获取表内容
    /// </summary>
    public Dictionary<int, Racing_languageConfig> configs
    {
        get { return m_configs; }
    }

    public Racing_languageConfig GetConfigById(int cid)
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
        // Four cells are required, and shorter rows give null. Only id is converted to int; the
        // other three cells are kept as read.
        if (row.Length < 4)
        {
            return null;
        }

        RowHelper rh = new RowHelper(row);
        Racing_languageConfig config = new Racing_languageConfig();
        config.id = CSVUtility.ToInt(rh.Read());
        config.desc = rh.Read();
        config.desc_chinese = rh.Read();
        config.desc_en = rh.Read();
        return config;
    }

    public void Load()
    {
        CSVReader reader = new CSVReader();
        reader.LoadText("Config/Racing_language.txt", 2);
        int rows = reader.GetRowCount();
        for (int r = 0; r < rows; ++r)
        {
            string[] row = reader.GetRow(r);
            Racing_languageConfig row_cell = ConfigProcess(row) as Racing_languageConfig;
            // Dictionary.Add throws on a duplicate id, so each id must be unique in the file and
            // Load must run only once.
            configs.Add(row_cell.id, row_cell);
        }
    }
}
