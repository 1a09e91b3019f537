// Stands in for part of the Unity engine: Application. There is no device: OpenURL and Quit are
// recorded and printed, a screenshot is a blank PNG.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        public static int targetFrameRate { get; set; }

        // Host: the URLs the game asked to open, in order.
        public static readonly List<string> OpenedURLs = new List<string>();

        // Host: true once the game has called Quit().
        public static bool QuitRequested { get; private set; }

        // A real folder (default ./persistent), created on first use; the host may set it.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) dataPath = Path.GetFullPath("persistent");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            QuitRequested = true;
            Console.WriteLine("Application.Quit");
        }

        // The file goes into persistentDataPath, as on Android; with no renderer it is blank.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(1, 1, TextureFormat.RGB24, false).EncodeToPNG());
        }

        internal static void Clear()
        {
            OpenedURLs.Clear();
            QuitRequested = false;
        }
    }
}
