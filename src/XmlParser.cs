using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Reads a table from Resources: one element a row, its attributes named as the row class's
/// public fields. An absent attribute leaves the field's default; enums are read by name.
/// </summary>
public static class XmlParser
{
    public static List<T> Read<T>(string path) where T : new()
    {
        return Read<T>(path, false, false);
    }

    /// <summary>The flags ask for an encrypted or bundled table; every table here is a plain Resources file.</summary>
    public static List<T> Read<T>(string path, bool isEncrypted, bool isBundle) where T : new()
    {
        List<T> rows = new List<T>();
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            Debug.LogError("XmlParser: no table at " + path);
            return rows;
        }

        foreach (XElement element in XDocument.Parse(asset.text).Root.Elements())
        {
            T row = new T();
            foreach (XAttribute attribute in element.Attributes())
            {
                FieldInfo field = typeof(T).GetField(attribute.Name.LocalName, BindingFlags.Public | BindingFlags.Instance);
                if (field == null)
                {
                    Debug.LogError(string.Format("XmlParser: {0} has no field {1} ({2})", typeof(T).Name, attribute.Name, path));
                    continue;
                }
                field.SetValue(row, ToValue(field.FieldType, attribute.Value));
            }
            rows.Add(row);
        }
        return rows;
    }

    static object ToValue(Type type, string text)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text.Trim());
        if (type == typeof(bool)) return text.Trim() == "1" || text.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
        return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
    }
}
