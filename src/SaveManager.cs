/*
 * Stores ints, floats and strings in PlayerPrefs as Base64 text of encrypted bytes, and keeps an
 * in-memory cache so a key is read and decrypted only on its first get. Setters update the cache
 * and PlayerPrefs together, Save flushes PlayerPrefs, and ClearForNewData wipes everything but two
 * revision counters.
 */
using System;
using System.Collections.Generic;
using Donuts;
using Donuts.Crypt;
using UnityEngine;

public static class SaveManager
{
    /// <summary>
    /// Values are stored boxed by key; a get casts the cached object back to the requested type.
    /// </summary>
    private static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

    public static int GetInt(string key, int defaultValue = 0)
    {
        return getBase(key, defaultValue, dec => BitConverter.ToInt32(dec, 0));
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return getBase(key, defaultValue, dec => BitConverter.ToSingle(dec, 0));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return getBase(key, defaultValue, dec => System.Text.Encoding.UTF8.GetString(dec));
    }


    private static T getBase<T>(string key, T defaultValue, Func<byte[], object> decoder)
    {
        if (!cache.ContainsKey(key))
        {
            var enc = PlayerPrefs.GetString(key, string.Empty);
            // A missing key caches the default, so later gets return it without reading
            // PlayerPrefs again until a set or delete.
            if (enc == string.Empty) cache[key] = defaultValue;
            else
            {
                // A bad Base64 string, a decryption failure or a decoder exception falls through
                // to the default, which is then cached instead of throwing.
                try
                {
                    var dec = Manager.Decrypt<byte[]>(Convert.FromBase64String(enc));
                    cache[key] = decoder(dec);
                }
                catch (Exception)
                {
                    cache[key] = defaultValue;
                }
            }
        }
        return (T)cache[key];
    }

    public static void SetInt(string key, int value)
    {
        setBase(key, value);
    }

    public static void SetFloat(string key, float value)
    {
        setBase(key, value);
    }

    public static void SetString(string key, string value)
    {
        setBase(key, value);
    }

    private static void setBase<T>(string key, T value)
    {
        cache[key] = value;
        var enc = Manager.Encrypt(value);
        PlayerPrefs.SetString(key, Convert.ToBase64String(enc));
    }


    public static void DeleteKey(string key)
    {
        cache.Remove(key);
        PlayerPrefs.DeleteKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static bool HasKey(string key)
    {
        // Checks PlayerPrefs only, so a default cached for a missing key does not count.
        return PlayerPrefs.HasKey(key);
    }

    public static void ClearForNewData()
    {
        // Both counters are read before DeleteAll and written back afterwards, so they survive the
        // wipe; a missing one is written back as 0.
        var rev = GetInt("rev");
        var tutorialrev = GetInt("tutorialrev");

        PlayerPrefs.DeleteAll();
        cache.Clear();

        SetInt("rev", rev);
        SetInt("tutorialrev", tutorialrev);
    }
}
