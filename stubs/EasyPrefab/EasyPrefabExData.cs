// Stand-in for the EasyPrefab level tool's extra-data base, plain: named field values kept as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EasyPrefabsStringData
{
    public string name;
    public string value;
}

public class EasyPrefabExData : MonoBehaviour
{
    public List<EasyPrefabsStringData> exData = new List<EasyPrefabsStringData>();

    public virtual void GetExData()
    {
        exData = new List<EasyPrefabsStringData>();
    }

    protected void RegisterValue<T>(T value, string name)
    {
        exData.Add(new EasyPrefabsStringData { name = name, value = Convert.ToString(value, CultureInfo.InvariantCulture) });
    }

    // Writes each value back into the field of that name, converted from text to the field's type.
    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        foreach (EasyPrefabsStringData data in list)
        {
            FieldInfo field = GetType().GetField(data.name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null)
            {
                Type type = field.FieldType;
                field.SetValue(this, type.IsEnum ? Enum.Parse(type, data.value) : Convert.ChangeType(data.value, type, CultureInfo.InvariantCulture));
            }
        }
    }
}
