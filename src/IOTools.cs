using System.IO;
using UnityEngine;

namespace Base
{
    /// <summary>
    /// Data files (Lua, UI packages, configs) are read from the downloaded copy under
    /// persistentDataPath when there is one, else from the shipped one under streamingAssetsPath.
    /// </summary>
    public static class IOTools
    {
        public static void Init()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        public static string GetFilePath(string relativePath)
        {
            string path = Path.Combine(Application.persistentDataPath, relativePath);
            return File.Exists(path) ? path : Path.Combine(Application.streamingAssetsPath, relativePath);
        }

        /// <summary>
        /// Null when neither copy exists.
        /// </summary>
        public static string ReadText(string relativePath)
        {
            string path = GetFilePath(relativePath);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
