/*
 * Keeps one Main object over the GameDataEditor data: the first Sington call creates it and loads
 * "gde_data", which the readers below need to have happened first. GetAnyData makes one data
 * object for each row key found for a schema.
 */
using GameDataEditor;
using System.Collections.Generic;

public class Main
{
    static Main single;
    GDEUserDataData userData;

    public static Main Sington()
    {
        if (single == null)
        {
            single = new Main();
            GDEDataManager.Init("gde_data");
        }
        return single;
    }

    public GDEUserDataData GetUserData()
    {
        // Stays null when the row is missing, so a later call looks it up again.
        if (userData == null)
        {
            GDEDataManager.DataDictionary.TryGetCustom("UserData", out userData);
        }
        return userData;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }

    public List<T> GetAnyData<T>(string schema) where T : IGDEData, new()
    {
        List<T> list = new List<T>();
        foreach (string key in GetKeysBySchema(schema))
        {
            T data;
            GDEDataManager.DataDictionary.TryGetCustom(key, out data);
            list.Add(data);
        }
        return list;
    }
}
