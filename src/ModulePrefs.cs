/*
 * Stores ints, floats, bools and strings in PlayerPrefs as encrypted strings, with every call
 * using SystemSafety's encrypt or decrypt and the same two fixed strings. Getters return the
 * default when the key is missing or when decrypting or parsing throws. For a missing key, the
 * int, float and string getters also write the default back, while GetBool does not.
 */
using UnityEngine;
using System;

public static class ModulePrefs
{
    public static int GetInt(string mField, int mDefault = 0)
    {
        try
        {
            // A value stored by another setter fails here: "2.5" from Setfloat throws in int.Parse
            // and the default comes back, with the stored entry left as it is.
            if (PlayerPrefs.HasKey(mField))
            {
                return int.Parse(SystemSafety.StringDecryptByDES(PlayerPrefs.GetString(mField), "KEY_PHLD", "IV__PHLD"));
            }
            else
            {
                // The first read of a missing key persists the default, so HasKey is true
                // afterwards.
                PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(mDefault.ToString(), "KEY_PHLD", "IV__PHLD"));
                return mDefault;
            }
        }
        catch (Exception)
        {
            return mDefault;
        }
    }

    public static void SetInt(string mField, int mValuje)
    {
        PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(mValuje.ToString(), "KEY_PHLD", "IV__PHLD"));
    }

    public static float Getfloat(string mField, float mDefault = 0)
    {
        try
        {
            if (PlayerPrefs.HasKey(mField))
            {
                // float.Parse and float.ToString both use the current culture; text that does not
                // parse yields the default.
                return float.Parse(SystemSafety.StringDecryptByDES(PlayerPrefs.GetString(mField), "KEY_PHLD", "IV__PHLD"));
            }
            else
            {
                PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(mDefault.ToString(), "KEY_PHLD", "IV__PHLD"));
                return mDefault;
            }
        }
        catch (Exception)
        {
            return mDefault;
        }
    }

    public static void Setfloat(string mField, float mValuje)
    {
        PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(mValuje.ToString(), "KEY_PHLD", "IV__PHLD"));
    }

    public static bool GetBool(string mField, bool mDefault = false)
    {
        try
        {
            if (PlayerPrefs.HasKey(mField))
            {
                // A stored "1" reads as true; any other integer reads as false.
                return int.Parse(SystemSafety.StringDecryptByDES(PlayerPrefs.GetString(mField), "KEY_PHLD", "IV__PHLD")) == 1 ? true : false;
            }
            else
            {
                // Unlike the other getters, a missing key is not written here.
                return mDefault;
            }
        }
        catch (Exception)
        {
            return mDefault;
        }
    }

    public static void SetBool(string mField, bool mValuje)
    {
        // Bools are stored as 1 or 0 to match GetBool.
        int value = mValuje ? 1 : 0;
        PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(value.ToString(), "KEY_PHLD", "IV__PHLD"));
    }

    public static string GetString(string mField, string mDefault = "")
    {
        try
        {
            if (PlayerPrefs.HasKey(mField))
            {
                return SystemSafety.StringDecryptByDES(PlayerPrefs.GetString(mField), "KEY_PHLD", "IV__PHLD");
            }
            else
            {
                PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(mDefault.ToString(), "KEY_PHLD", "IV__PHLD"));
                return mDefault;
            }
        }
        catch (Exception)
        {
            return mDefault;
        }
    }

    public static void SetString(string mField, string mValuje)
    {
        PlayerPrefs.SetString(mField, SystemSafety.StringEncryptByDES(mValuje.ToString(), "KEY_PHLD", "IV__PHLD"));
    }

    public static bool HasKey(string mKey)
    {
        // Only presence is checked; the entry may still fail to decrypt.
        return PlayerPrefs.HasKey(mKey);
    }
}
