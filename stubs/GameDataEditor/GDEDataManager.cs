// Stand-in for the GameDataEditor plug-in's runtime: loads the game's data file and fills data classes.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    // Base of the game's data classes: a row of the data file, its fields saved in PlayerPrefs
    // under "<rowKey>_<field>" with the file's value as default.
    public abstract class IGDEData
    {
        public string Key;
        Dictionary<string, JsonElement> row;

        public void LoadFromDict(string dataKey, Dictionary<string, JsonElement> dict)
        {
            Key = dataKey;
            row = dict;
        }

        protected int GetInt(string field)
        {
            return PlayerPrefs.GetInt(Key + "_" + field, row[field].GetInt32());
        }

        protected void SetInt(string field, int value)
        {
            PlayerPrefs.SetInt(Key + "_" + field, value);
        }

        protected bool GetBool(string field)
        {
            return PlayerPrefs.GetInt(Key + "_" + field, row[field].GetBoolean() ? 1 : 0) == 1;
        }

        protected void SetBool(string field, bool value)
        {
            SetInt(field, value ? 1 : 0);
        }

        protected string GetString(string field)
        {
            return PlayerPrefs.GetString(Key + "_" + field, row[field].GetString());
        }

        protected void SetString(string field, string value)
        {
            PlayerPrefs.SetString(Key + "_" + field, value);
        }
    }

    // Row key -> the row's fields, in file order.
    public class GDEDataDictionary : OrderedDictionary<string, Dictionary<string, JsonElement>>
    {
        public bool TryGetCustom<T>(string key, out T data) where T : IGDEData, new()
        {
            data = null;
            Dictionary<string, JsonElement> row;
            if (!TryGetValue(key, out row))
            {
                return false;
            }
            data = new T();
            data.LoadFromDict(key, row);
            return true;
        }
    }

    public static class GDEDataManager
    {
        public static GDEDataDictionary DataDictionary;

        public static bool Init(string dataFileName)
        {
            TextAsset file = Resources.Load<TextAsset>(dataFileName);
            if (file == null)
            {
                Debug.LogError("GDE data file not found: " + dataFileName);
                return false;
            }
            DataDictionary = JsonSerializer.Deserialize<GDEDataDictionary>(file.text);
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, JsonElement>> row in DataDictionary)
            {
                if (row.Value["_gdeSchema"].GetString() == schema)
                {
                    keys.Add(row.Key);
                }
            }
            return keys.Count > 0;
        }
    }
}
