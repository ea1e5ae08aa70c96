/*
 * Keeps the music and effects volumes and reads them from, or writes them to, a two-line file
 * under the persistent data path.
 */
using UnityEngine;
using System;

/// <summary>
/// User Settings
/// </summary>
public class UserSettings
{

    public float MusicVolume = 0.5f;
    public float SFXVolume = 0.5f;
    public const string fileNme = "//settings.dat";

    /// <summary>
    /// Load User Settings.
    /// </summary>
    /// <returns></returns>
    public static UserSettings Load()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + fileNme))
        {
            string[] t = System.IO.File.ReadAllLines(Application.persistentDataPath + fileNme);
            // A missing second line or an unparsable number falls back to the defaults of 0.5 for
            // both volumes.
            try
            {
                return new UserSettings() { MusicVolume = float.Parse(t[0]), SFXVolume = float.Parse(t[1]) };
            }
            catch (Exception)
            {
                return new UserSettings();
            }
        }
        return new UserSettings();
    }

    /// <summary>
    /// Saves current User Settings.
    /// </summary>
    public void Save()
    {
        // Music volume goes on line one and effects volume on line two, the order Load reads them
        // in.
        System.IO.File.WriteAllLines(Application.persistentDataPath + fileNme, new string[] { MusicVolume.ToString(), SFXVolume.ToString() });
    }
}
