// Replacement for Easy Save 2: one file per key under Application.persistentDataPath, named by the
// key and holding the value as text. Loading a missing key throws, as ES2 does.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    static string PathOf(string key)
    {
        return Path.Combine(Application.persistentDataPath, key);
    }

    public static bool Exists(string key)
    {
        return File.Exists(PathOf(key));
    }

    public static T Load<T>(string key)
    {
        return (T)Convert.ChangeType(File.ReadAllText(PathOf(key)), typeof(T), CultureInfo.InvariantCulture);
    }

    public static void Save<T>(T data, string key)
    {
        File.WriteAllText(PathOf(key), Convert.ToString(data, CultureInfo.InvariantCulture));
    }
}
