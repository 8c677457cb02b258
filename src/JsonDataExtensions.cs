using System.Collections.Generic;
using LitJson;

/// <summary>
/// Typed reads of JsonData values that LocalDataManager uses.
/// </summary>
public static class JsonDataExtensions
{
    public static int ValueAsInt(this JsonData json)
    {
        return (int)json;
    }

    public static bool ValueAsBoolean(this JsonData json)
    {
        return (bool)json;
    }

    public static string ValueAsString(this JsonData json)
    {
        return (string)json;
    }

    /// <summary>
    /// The array's elements, or null where the value is not an array.
    /// </summary>
    public static List<JsonData> ValueAsArray(this JsonData json)
    {
        if (json == null || !json.IsArray)
            return null;
        List<JsonData> list = new List<JsonData>();
        for (int i = 0; i < json.Count; i++)
        {
            list.Add(json[i]);
        }
        return list;
    }
}
