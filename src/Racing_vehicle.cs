/*
 * Racing_vehicleConfig holds one vehicle row: id, name, description, numeric price, life, speed
 * and angular velocity, and five text columns of resource and effect names.
 * Racing_vehicleConfigTable reads the vehicle table in Load, converts each row with ConfigProcess
 * and keys it by id. GetConfigById returns null when the id is absent.
 */
using System.Collections.Generic;

public class Racing_vehicleConfig
{
    public int id;
    public string name;
    public string description;
    public int price;
    public int life_value;
    public int speed;
    public int angular_velocity;
    public string resources_scenes;
    public string steering_2d;
    public string steering_wheel;
    public string effect_destroy;
    public string effect_move;
}

public class Racing_vehicleConfigTable
{
    /// <summary>
    /// 表内容
    /// </summary>
    private Dictionary<int, Racing_vehicleConfig> m_configs = new Dictionary<int, Racing_vehicleConfig>();
    public Racing_vehicleConfigTable()
    {
    }

    /// <summary>
    /// 获取表内容
    /// </summary>
    public Dictionary<int, Racing_vehicleConfig> configs
    {
        get { return m_configs; }
    }

    public Racing_vehicleConfig GetConfigById(int cid)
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
        // All twelve fields are read in a fixed order, so a row needs twelve cells, and shorter
        // rows give null. Five of them (id, price, life_value, speed and angular_velocity) go
        // through CSVUtility.ToInt; the rest stay strings.
        if (row.Length < 12)
        {
            return null;
        }

        RowHelper rh = new RowHelper(row);
        Racing_vehicleConfig config = new Racing_vehicleConfig();
        config.id = CSVUtility.ToInt(rh.Read());
        config.name = rh.Read();
        config.description = rh.Read();
        config.price = CSVUtility.ToInt(rh.Read());
        config.life_value = CSVUtility.ToInt(rh.Read());
        config.speed = CSVUtility.ToInt(rh.Read());
        config.angular_velocity = CSVUtility.ToInt(rh.Read());
        config.resources_scenes = rh.Read();
        config.steering_2d = rh.Read();
        config.steering_wheel = rh.Read();
        config.effect_destroy = rh.Read();
        config.effect_move = rh.Read();
        return config;
    }

    public void Load()
    {
        CSVReader reader = new CSVReader();
        reader.LoadText("Config/Racing_vehicle.txt", 2);
        int rows = reader.GetRowCount();
        for (int r = 0; r < rows; ++r)
        {
            string[] row = reader.GetRow(r);
            Racing_vehicleConfig row_cell = ConfigProcess(row) as Racing_vehicleConfig;
            // Dictionary.Add throws on a repeated id, so ids must be unique.
            configs.Add(row_cell.id, row_cell);
        }
    }
}
