/*
 * Locates save files under Application.persistentDataPath; Init creates that folder so writes to
 * GetSavePath results find it in place.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The save folder, Application.persistentDataPath.
/// </summary>
public static class GamePersist
{
    public static void Init()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    public static string GetSavePath(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }
}
