/*
 * Keeps every saved value as a string in PlayerPrefs, with a hex MD5 of key, value and a fixed
 * salt stored under the key plus "_md5". Every typed getter goes through TryGetValue, which
 * recomputes that hash and answers the caller's default when the value is missing, its hash entry
 * is missing or the two differ. Lists and mClass objects take the same path as JSON text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace SaveDataType
{
    /// <summary>
    /// PlayerPrefs with an MD5 check beside each value: a value whose check fails (edited outside
    /// the game) reads as the default.
    /// </summary>
    public static class MD5Prefs
    {
        const string checkSuffix = "_md5";
        const string salt = "SaveDataType.MD5Prefs";

        /// <summary>
        /// IncludeFields makes System.Text.Json write and read public fields, which it skips by
        /// default; without it a type whose data sits in fields saves as {} and loads empty.
        /// </summary>
        internal static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        static string Check(string key, string value)
        {
            // The key is part of the hash, so a value and hash copied together to another key fail
            // the check there.
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key + value + salt));
            return System.Convert.ToHexString(hash);
        }

        internal static void SetValue(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.SetString(key + checkSuffix, Check(key, value));
        }

        internal static bool TryGetValue(string key, out string value)
        {
            value = PlayerPrefs.GetString(key, null);
            if (value == null) return false;
            // A missing hash entry gives null, which never equals a hex string, so the read fails.
            return PlayerPrefs.GetString(key + checkSuffix, null) == Check(key, value);
        }

        public static void mSetInt(string key, int value)
        {
            SetValue(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int mGetInt(string key, int defaultValue = 0)
        {
            int value;
            // A value that passes the check but does not parse as an invariant-culture integer
            // also gives the default.
            return TryGetValue(key, out string raw) && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void mSetBool(string key, bool value)
        {
            SetValue(key, value ? "1" : "0");
        }

        public static bool mGetBool(string key, bool defaultValue = false)
        {
            return TryGetValue(key, out string raw) ? raw == "1" : defaultValue;
        }

        public static void mSetString(string key, string value)
        {
            // null is saved as the empty string, so it reads back as "" rather than the default.
            SetValue(key, value ?? string.Empty);
        }

        public static string mGetString(string key, string defaultValue = "")
        {
            return TryGetValue(key, out string raw) ? raw : defaultValue;
        }

        public static void mSetList<T>(string key, List<T> list)
        {
            SetValue(key, JsonSerializer.Serialize(list, jsonOptions));
        }

        public static List<T> mGetList<T>(string key, List<T> defaultValue)
        {
            // Serializing a null list stores "null", which passes the check and deserializes to
            // null, not to defaultValue.
            return TryGetValue(key, out string raw) ? JsonSerializer.Deserialize<List<T>>(raw, jsonOptions) : defaultValue;
        }

        public static bool mHasKey(string key)
        {
            // Looks only at the value entry, so it is true even when the hash fails and the
            // getters would answer the default.
            return PlayerPrefs.HasKey(key);
        }

        public static void mDeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.DeleteKey(key + checkSuffix);
        }
    }

    /// <summary>
    /// A saved object: load reads it back (null where nothing is saved), setClass saves it.
    /// </summary>
    public class mClass<T> where T : class
    {
        private T value;

        public void load(string key)
        {
            // A failed check also gives null, the same result as nothing saved.
            value = MD5Prefs.TryGetValue(key, out string raw) ? JsonSerializer.Deserialize<T>(raw, MD5Prefs.jsonOptions) : null;
        }

        public void load(string key, T defaultValue)
        {
            load(key);
            // The default is only held here; it is not saved until setClass is called.
            if (value == null) value = defaultValue;
        }

        public T getClass()
        {
            return value;
        }

        public void setClass(T _value, string key)
        {
            // getClass hands back this same object, so later changes to it are saved only by
            // calling setClass again.
            value = _value;
            MD5Prefs.SetValue(key, JsonSerializer.Serialize(value, MD5Prefs.jsonOptions));
        }
    }
}
