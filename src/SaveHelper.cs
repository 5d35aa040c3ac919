using System.IO;
using UnityEngine;

public static class SaveHelper
{
    /// <summary>
    /// The save folder under Application.persistentDataPath, ending in a separator; made if missing.
    /// </summary>
    public static string protectedSavePathRoot
    {
        get
        {
            string path = Path.Combine(Application.persistentDataPath, "Save") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
